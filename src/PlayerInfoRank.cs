/*
 * Fills one ranking row and sends clicks on it to the ranking window. InitPlayerInfoButton sets
 * the name, fighting power, rank and plant name, keeps the list index and rank, and then lets
 * RankGrade pick the medal background. A click asks the parent PlantRankWindow to show this
 * entry's details.
 */
using UnityEngine;
public class PlayerInfoRank :NGUI_buttonBase
{

    /// <summary>
    /// 这个角色的总战斗力
    /// </summary>
    public ArtBigNumController FightNumLabel;

    /// <summary>
    /// 玩家的名字
    /// </summary>
    public UILabel PlayerNameLabel;

    /// <summary>
    /// 在全服的排名
    /// </summary>
    public UILabel RankNumLabel;

    /// <summary>
    /// 处理植物的名字
    /// </summary>
    public UILabel PlantsNameLabel;

    /// <summary>
    /// 排在第一 ， 第二， 第三的背景
    /// </summary>
    public GameObject first;
    public GameObject second;
    public GameObject third;

    /// <summary>
    /// 根据编号决定处理那个具体的植物
    /// </summary>
    private int index;
    /// <summary>
    /// Rank number kept for RankGrade, separate from the list index.
    /// </summary>
    private int rankNum;
    /// <summary>
    /// 根据PlanetRank里的数据初始化简单的一个显示
    /// </summary>
    /// <param name="PlayerRank"></param>
    public void InitPlayerInfoButton(RankOrgansimData PlayerRank, int index)
    {
        this.PlayerNameLabel.text = PlayerRank.nickname.ToString();
        this.FightNumLabel.ShowBigNumber( PlayerRank.fighting.ToString());
        RankNumLabel.text = PlayerRank.rank.ToString();
        OrganismsBaseInfo Org = GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(PlayerRank.prototype_id);
       
        // When no base info is found for the prototype id, the plant name label keeps its previous
        // text.
        if (Org != null)
        {
            PlantsNameLabel.text = Org.Name;
        }
        // Absolute list index, set again each time the row is refilled for another page.
        this.index = index;
        rankNum = PlayerRank.rank;
        RankGrade();

    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
 
       PlantRankWindow rank = this.fatherWindow as PlantRankWindow;
       // PlantRankWindow sets fatherWindow when it makes the row, so the cast yields that window.
       rank.InitOnePlantInfo(index);
    }

    /// <summary>
    /// Exactly one background shows for ranks 1 to 3, and none for other ranks. Each case sets all
    /// three, because rows are refilled across pages.
    /// </summary>
    private void RankGrade()
    {
        if (rankNum == 1)
        {
            first.gameObject.SetActive(true);
            second.gameObject.SetActive(false);
            third.gameObject.SetActive(false);
        }
        else if (rankNum == 2)
        {
            first.gameObject.SetActive(false);
            second.gameObject.SetActive(true);
            third.gameObject.SetActive(false);
        }
        else if (rankNum == 3)
        {
            first.gameObject.SetActive(false);
            second.gameObject.SetActive(false);
            third.gameObject.SetActive(true);
        }
        else
        {
            first.gameObject.SetActive(false);
            second.gameObject.SetActive(false);
            third.gameObject.SetActive(false);
          
            
        }

    }
}
