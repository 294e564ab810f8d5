using UnityEngine;

/// <summary>
/// A popup describing a plant that occupies a territory. initPanel places it 180 units above a
/// given object as that object's sibling and fills the labels. ShowTips activates it and eases its
/// scale up to one. HideTips eases the scale down to .3 and then deactivates it, and the isShowing
/// flag keeps the two transitions from overlapping.
/// </summary>
public class TerritoryPlantTipsWindow : pvz_monobase {

   public UILabel plantName_label;
   public UILabel plantQuality_label;
   public UILabel plantGrade_label;
   public ArtBigNumController fightNum;
   public UILabel starNum;
   public Transform stars;


   bool isShowing = false;
   public void ShowTips()
   {
       isShowing = true;
       gameObject.SetActive(true);

       // Any tween still running, such as an unfinished hide, is stopped and removed so it cannot
       // keep driving the scale against the new ScaleTo.
       iTween tmpTween = GetComponent<iTween>();
       if (tmpTween != null)
       {
           tmpTween.isRunning = false;
           Destroy(tmpTween);
       }

       iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.3f));
   }

   public void HideTips()
   {
       //为了修复ScaleTo动画和hideTips动画冲突会导致缩放大小不一致的问题
       if (isShowing == false)
       {
           return;
       }
       isShowing = false;

       // ValueTo starts from the current scale, so hiding mid-show does not jump, and it applies
       // each value through ChangeWindowSize. Both callbacks are found by method name.
       iTween.ValueTo(gameObject, iTween.Hash("from", transform.localScale, "to", Vector3.one*.3f, "easetype",
                        iTween.EaseType.easeInExpo, "onupdate", "ChangeWindowSize", "time", 0.3f, "oncomplete", "SetHelpTipsWindowStateFalse"));
   }


   void SetHelpTipsWindowStateFalse()
   {
       // Runs when the hide tween completes. It removes the finished tween before deactivating the
       // window.
       iTween tmpTween = GetComponent<iTween>();
       if (tmpTween != null)
       {
           tmpTween.isRunning = false;
           Destroy(tmpTween);
       }

       isShowing = false;
       gameObject.SetActive(false);
   }

   void ChangeWindowSize(Vector3 vec)
   {
       transform.localScale = vec;
   }


   public void initPanel(GameObject fatherObj, OccupyTerritoryOrganismInfo orginfo)
   {
       // The window is positioned relative to fatherObj's local position, so it shares fatherObj's
       // parent.
       transform.parent = fatherObj.transform.parent;
       transform.localPosition = fatherObj.transform.localPosition + Vector3.up*180;

       plantQuality_label.text = GameManager.GetInstance().OrganismManager.GetOrganismQualityById(orginfo.quality).QualityName;
       plantQuality_label.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(orginfo.quality);
       plantName_label.text = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orginfo.orid).Name;
       plantName_label.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(orginfo.quality);
       plantGrade_label.text = "Lv. " + orginfo.grade.ToString();
       fightNum.ShowBigNumber(orginfo.fighting.ToString());

       // With zero soul the star icon is hidden and a text label replaces the count, shifted into
       // the icon's place.
       if (orginfo.soul == 0)
       {
           stars.gameObject.SetActive(false);
           starNum.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@IOS245");
           starNum.transform.localPosition = new Vector3(15,-3,-20);
       }
       else
       {
           // The icon is re-enabled here in case an earlier zero-soul call hid it.
           stars.gameObject.SetActive(true);
           starNum.text ="x"+orginfo.soul.ToString();
       }

   }
}
