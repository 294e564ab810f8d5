/*
 * Fills one warehouse grid slot per CreateButton call with an organism or an item, depending on
 * which tab the warehouse window control reports. After the base class runs, the child at
 * buttonIndex is first reset to a locked, empty look. The switch on currentContentType then
 * overwrites that look from the matching list in WareHouseWinContol at position index. The
 * organism tab also draws an HP bar, a level label, a quality-coloured background and up to four
 * status icons. It splits empty slots into opened and locked ones by the opened-grid amount from
 * WareHouseManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using PlayerData = DataCenter.PlayerData;

public class PVZ_contentWareHouse_Tap : NGUI_contentBase1
{
    public WareHouseContentButton curArrowButton;

    /// <summary>
    /// Kept between calls: it is refreshed from the window control whenever one is found, otherwise
    /// the last tab seen is reused.
    /// </summary>
    WHTapContentEnum currentContentType;

    public void PanelDragBegin() { }

    public void PanelDragFinished(bool isDraging) { }

    public override void CreateButton(int index, GameObject page, int buttonIndex)
    {


        // If the control is missing, currentContentType keeps its previous value and
        // warehouseWinContol stays null. Every list access below then throws.
        WareHouseWinContol warehouseWinContol = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;

        if (warehouseWinContol != null)
        {
            currentContentType = warehouseWinContol.chooseContentType;
        }

        base.CreateButton(index, page, buttonIndex);

        // The slot is the page's child at buttonIndex, while its data comes from position index in
        // the chosen list, so the two counters are not interchangeable.
        GameObject tempButtonGo = page.transform.GetChild(buttonIndex).gameObject;
        WareHouseContentButton tempButton = tempButtonGo.GetComponent<WareHouseContentButton>();
        tempButton.setFatherWindow(this.fatherWindow);
        // Every field below is reset before the switch. A slot that no case fills, including any
        // content type the switch does not list, keeps this locked, empty look with index -1 and
        // no orgInfo or toolInfo.
        tempButton.orgInfo = null;
        tempButton.toolInfo = null;
        tempButton.isLock = true;
        // The HP bar and level text are hidden by alpha 0, so the organism branch turns them back
        // on by both activating their objects and setting alpha 1.
        tempButton.HPBar.alpha = 0;
        tempButton.HPBarBack.alpha = 0;
        tempButton.textLabel.alpha = 0;
        tempButton.toolName.gameObject.SetActive(false);
        tempButton.toolNum.alpha = 0;
        tempButton.index = -1;
        tempButton.background.spriteName = "ico_back_lock";
        tempButton.background.color = new Color32(255, 255, 255, 255);
        tempButton.ico_UItexture.color = new Color32(255, 255, 255, 255);
        tempButton.ico_UItexture.gameObject.SetActive(false);


        switch (currentContentType)
        {
            // Organism tab: slots below orgList.Count show an organism, the next ones up to the
            // opened-grid amount are empty but unlocked, and the rest are locked. Example: 3
            // organisms and 5 opened grids give filled slots 0 to 2, open empty slots 3 and 4, and
            // locked slots from 5 on.
            case WHTapContentEnum.Org:

                List<OrganismsInfo> OrgList = warehouseWinContol.orgList;

                if (index < OrgList.Count)
                {
                    tempButton.orgInfo = OrgList[index];
                   
                    // Only organism slots get a real index; every other slot keeps -1 from the
                    // reset.
                    tempButton.index = index;
                    tempButton.isLock = false;

                    tempButton.EnableIcoInfo();

                    tempButton.HPBar.gameObject.SetActive(true);
                    tempButton.HPBar.alpha = 1;
                    tempButton.HPBarBack.gameObject.SetActive(true);
                    tempButton.HPBarBack.alpha = 1;
                    tempButton.ico_UItexture.alpha = 1;
                    tempButton.textLabel.gameObject.SetActive(true);
                    tempButton.textLabel.alpha = 1;
                    // The HP bar back and the icon are placed at z -15, with the icon raised 22
                    // units.
                    tempButton.HPBarBack.transform.localPosition = new Vector3(0, 0, -15);



                    tempButton.ico_UItexture.gameObject.SetActive(true);
                    tempButton.ico_UItexture.transform.localPosition = new Vector3(0, 22, -15);
                    // The icon texture is looked up by the organism's Pid, not by the Id that the
                    // status checks below compare.
                    tempButton.ico_UItexture.mainTexture = GameManager.GetInstance().OrganismManager.GetOrginsmIcon(tempButton.orgInfo.Pid);
                    tempButton.ico_UItexture.transform.localScale = new Vector3(82, 100, 1);

                    // Shows the grade as level text, e.g. Grade 12 gives "Lv.12".
                    tempButton.textLabel.text = "Lv." + tempButton.orgInfo.Grade;


                    // HpMax is a string. The literal "0" is handled first so that it never reaches
                    // the decimal division below, which would throw for a zero divisor; such an
                    // organism shows a full bar.
                    if (tempButton.orgInfo.HpMax == "0")
                    {
                        tempButton.HPBar.fillAmount = 1;
                    }
                    else
                    {

                        if(tempButton.orgInfo.Hp == null)
                        {
                            Debug.LogError("tempButton.orgInfo.Hp is null");
                        }
                        if (tempButton.orgInfo.HpMax == null)
                        {
                            Debug.LogError("tempButton.orgInfo.HpMax is null");
                        }

                        // Hp and HpMax are parsed as decimals and their ratio becomes the fill.
                        // Example: Hp "150" and HpMax "200" give 0.75; Hp "250" with the same max
                        // gives 1.25, which the next step caps at 1.
                        float amont = (float)(decimal.Parse(tempButton.orgInfo.Hp) / decimal.Parse(tempButton.orgInfo.HpMax));
                        tempButton.HPBar.fillAmount = amont > 1 ? 1 : amont;
                    }


                    tempButton.background.spriteName = "SmallPageBg2";
                    // Filled organism slots take a background colour from their QualityId instead
                    // of the white set in the reset.
                    tempButton.background.color = GameManager.GetInstance().OrganismManager.GetQulityColorByQualityId(tempButton.orgInfo.QualityId);
                    // An organism whose Hp parses to zero gets a red-tinted icon; this parse runs
                    // even when HpMax was "0".
                    if (decimal.Parse(tempButton.orgInfo.Hp) == 0)
                    {
                        tempButton.ico_UItexture.color = new Color(1, 0, 0, 1);
                    }

                }
                // This check runs after the filling block, not instead of it. An index past the
                // list but below the opened-grid amount becomes an empty open slot. Any index at
                // or past that amount is locked again here, even if an organism was filled in
                // above; its orgInfo stays set, and the status icons below still use it.
                if (OrgList.Count <= index && index < GameManager.GetInstance().WareHouseManager.GetOpenedOrgGridAmount())
                {
                    tempButton.isLock = false;
                    tempButton.background.spriteName = "SmallPageBg2";
                    tempButton.ico_UItexture.alpha = 0;

                    tempButton.ico_UItexture.gameObject.SetActive(false);
                    tempButton.background.color = new Color32(255, 255, 255, 255);
                }
                else if (index >= GameManager.GetInstance().WareHouseManager.GetOpenedOrgGridAmount())
                {

                    tempButton.isLock = true;
                    tempButton.background.spriteName = "ico_back_lock";
                    tempButton.ico_UItexture.alpha = 0;
                    tempButton.ico_UItexture.gameObject.SetActive(false);
                }

                // Icons in ico_InIco stay on the button between calls, so all four are first
                // shrunk to zero scale and only scaled back up below when this organism still
                // qualifies. By the icon types created for them, slot 0 marks a garden, 1 the
                // arena, 2 a territory and 3 a server battle.
                if (tempButton.ico_InIco[0] != null)
                {
                    tempButton.ico_InIco[0].transform.localScale = UnityUtilty.GetVector3Zero();
                }

                if (tempButton.ico_InIco[1] != null)
                {
                    tempButton.ico_InIco[1].transform.localScale = UnityUtilty.GetVector3Zero();
                }

                if (tempButton.ico_InIco[2] != null)
                {
                    tempButton.ico_InIco[2].transform.localScale = UnityUtilty.GetVector3Zero();
                }


                if (tempButton.ico_InIco[3] != null)
                {
                    tempButton.ico_InIco[3].transform.localScale = UnityUtilty.GetVector3Zero();
                }

                // Slots without an organism stop here, since every check below reads orgInfo.
                if (tempButton.orgInfo == null)
                    return;


                // A non-zero GardenID gets the garden icon. An icon already on the button is
                // reused at full scale; otherwise CreatePlantIcon builds one under the button, and
                // it is stored so later calls only rescale it.
                if (tempButton.orgInfo != null && tempButton.orgInfo.GardenID != 0)
                {
                    if (tempButton.ico_InIco[0] != null)
                        tempButton.ico_InIco[0].transform.localScale = Vector3.one;

                    else
                    {
                        tempButton.ico_InIco[0] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInGraden,
                                                                                                        tempButton.gameObject);
                    }


                }
                // The arena, territory and server-battle checks follow one pattern: a null id list
                // is skipped, the scan looks for an id equal to orgInfo.Id, and the matching icon
                // is reused or created.
                if (GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena() != null)
                {
                    foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInArena())
                    {
                        if (tempButton.orgInfo.Id == id)
                        {

                            if (tempButton.ico_InIco[1] != null)
                                tempButton.ico_InIco[1].transform.localScale = Vector3.one;

                            else
                            {
                                tempButton.ico_InIco[1] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInArena,
                                                                                                        tempButton.gameObject);
                            }
                            // The break ends the scan at the first match, so a duplicate id later
                            // in the list is never examined.
                            break;
                        }

                    }
                }

                if(GameManager.GetInstance().WareHouseManager.GetOrganismIdsInTerritory() != null)
                {
                    foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInTerritory())
                    {
                        if (id == tempButton.orgInfo.Id)
                        {
                            if (tempButton.ico_InIco[2] != null)
                                tempButton.ico_InIco[2].transform.localScale = Vector3.one;

                            else
                            {
                                tempButton.ico_InIco[2] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInTerritory,
                                                                                                        tempButton.gameObject);
                            }


                            break;
                        }
                    }
                }

                if(GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle() != null)
                {
                    foreach (int id in GameManager.GetInstance().WareHouseManager.GetOrganismIdsInServerBattle())
                    {
                        if (id == tempButton.orgInfo.Id)
                        {
                            if (tempButton.ico_InIco[3] != null)
                                tempButton.ico_InIco[3].transform.localScale = Vector3.one;

                            else
                            {
                                tempButton.ico_InIco[3] = GameManager.GetInstance().OrganismManager.CreatePlantIcon(OrganismManager.IconType.OrganismInServerBattle,
                                                                                                        tempButton.gameObject);
                            }

                            break;
                        }
                    }
                }

                break;
            // Tools tab: a listed tool shows its icon, name and an amount such as "X3" for
            // ToolAmount 3, and DisableIcoInfo is called in place of the organism tab's
            // EnableIcoInfo.
            case WHTapContentEnum.Tools:
                List<MyToolInfo> toolList = warehouseWinContol.toolList;


                if (index < toolList.Count)
                {
                    tempButton.toolInfo = toolList[index];
                  
                    tempButton.isLock = false;

                    tempButton.DisableIcoInfo();

                    tempButton.textLabel.gameObject.SetActive(false);
                    tempButton.toolName.gameObject.SetActive(true);
                    tempButton.toolNum.gameObject.SetActive(true);
                    tempButton.toolNum.alpha = 1;


                    tempButton.ico_UItexture.gameObject.SetActive(true);
                    tempButton.ico_UItexture.alpha = 1;
                    tempButton.ico_UItexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(tempButton.toolInfo.ToolId);
                    // Item icons use a square 95 by 95 scale, unlike the 82 by 100 used for
                    // organisms.
                    tempButton.ico_UItexture.transform.localScale = new Vector3(95, 95, 1);

                    tempButton.toolName.text = tempButton.toolInfo.GetToolInfo().ToolName;

                    // Name and amount labels are set to a 15 by 15 scale each time a tool is
                    // shown.
                    tempButton.toolName.gameObject.transform.localScale = new Vector3(15, 15, 1);

                    tempButton.toolNum.text = "X" + tempButton.toolInfo.ToolAmount;

                    tempButton.toolNum.gameObject.transform.localScale = new Vector3(15, 15, 1);

                    tempButton.background.spriteName = "PropsBg";

                }
                else if (toolList.Count <= index)
                {
                    tempButton.isLock = false;
                    tempButton.background.spriteName = "SmallPageBg2";
                }

                break;
            // The material, treasure-box, book and gem tabs repeat the tools layout, each with its
            // own list from the window control.
            case WHTapContentEnum.Material:
                List<MyToolInfo> matList = warehouseWinContol.matList;


                if (index < matList.Count)
                {
                    tempButton.toolInfo = matList[index];
                   

                    tempButton.isLock = false;

                    tempButton.DisableIcoInfo();

                    tempButton.textLabel.gameObject.SetActive(false);
                    tempButton.toolNum.gameObject.SetActive(true);
                    tempButton.toolName.gameObject.SetActive(true);
                    tempButton.toolNum.gameObject.SetActive(true);
                    tempButton.toolNum.alpha = 1;

                    tempButton.ico_UItexture.gameObject.SetActive(true);
                    tempButton.ico_UItexture.alpha = 1;
                    tempButton.ico_UItexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(
                        tempButton.toolInfo.ToolId);
                    tempButton.ico_UItexture.transform.localScale = new Vector3(95, 95, 1);

                    tempButton.toolName.text =tempButton.toolInfo.GetToolInfo().ToolName;
                    tempButton.toolNum.text = "X" + tempButton.toolInfo.ToolAmount;

                    tempButton.toolName.gameObject.transform.localScale = new Vector3(15, 15, 1);
                    tempButton.toolNum.gameObject.transform.localScale = new Vector3(15, 15, 1);

                    tempButton.background.spriteName = "PropsBg";


                }
                break;

            case WHTapContentEnum.TreasureBox:
                List<MyToolInfo> treasureBoxList = warehouseWinContol.treasureBoxList;


                if (index < treasureBoxList.Count)
                {
                    tempButton.toolInfo = treasureBoxList[index];
                    

                    tempButton.isLock = false;

                    tempButton.DisableIcoInfo();

                    tempButton.textLabel.gameObject.SetActive(false);
                    tempButton.toolName.gameObject.SetActive(true);
                    tempButton.toolNum.gameObject.SetActive(true);
                    tempButton.toolNum.alpha = 1;

                    tempButton.ico_UItexture.gameObject.SetActive(true);
                    tempButton.ico_UItexture.alpha = 1;
                    tempButton.ico_UItexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(
                        tempButton.toolInfo.ToolId);
                    tempButton.ico_UItexture.transform.localScale = new Vector3(95, 95, 1);

                    tempButton.toolName.text = tempButton.toolInfo.GetToolInfo().ToolName;
                    tempButton.toolNum.text = "X" + tempButton.toolInfo.ToolAmount;

                    tempButton.toolName.gameObject.transform.localScale = new Vector3(15, 15, 1);
                    tempButton.toolNum.gameObject.transform.localScale = new Vector3(15, 15, 1);

                    tempButton.background.spriteName = "PropsBg";
                }
                break;
            case WHTapContentEnum.Books:
                List<MyToolInfo> booksList = warehouseWinContol.bookList;


                if (index < booksList.Count)
                {
                    tempButton.toolInfo = booksList[index];
                    

                    tempButton.isLock = false;

                    tempButton.DisableIcoInfo();

                    tempButton.textLabel.gameObject.SetActive(false);
                    tempButton.toolName.gameObject.SetActive(true);
                    tempButton.toolNum.gameObject.SetActive(true);
                    tempButton.toolNum.alpha = 1;

                    tempButton.ico_UItexture.gameObject.SetActive(true);
                    tempButton.ico_UItexture.alpha = 1;
                    tempButton.ico_UItexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(
                        tempButton.toolInfo.ToolId);
                    tempButton.ico_UItexture.transform.localScale = new Vector3(95, 95, 1);

                    tempButton.toolName.text = tempButton.toolInfo.GetToolInfo().ToolName;
                    tempButton.toolNum.text ="X"+ tempButton.toolInfo.ToolAmount;

                    tempButton.toolName.gameObject.transform.localScale = new Vector3(15, 15, 1);
                    tempButton.toolNum.gameObject.transform.localScale = new Vector3(15, 15, 1);

                    tempButton.background.spriteName = "PropsBg";
                }
                break;

            case WHTapContentEnum.Gem:
                 List<MyToolInfo> gemList = warehouseWinContol.gemList;


                if (index < gemList.Count)
                {
                    tempButton.toolInfo = gemList[index];


                    tempButton.isLock = false;

                    tempButton.DisableIcoInfo();

                    tempButton.textLabel.gameObject.SetActive(false);
                    tempButton.toolName.gameObject.SetActive(true);
                    tempButton.toolNum.gameObject.SetActive(true);
                    tempButton.toolNum.alpha = 1;

                    tempButton.ico_UItexture.gameObject.SetActive(true);
                    tempButton.ico_UItexture.alpha = 1;
                    tempButton.ico_UItexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(
                        tempButton.toolInfo.ToolId);
                    tempButton.ico_UItexture.transform.localScale = new Vector3(95, 95, 1);

                    tempButton.toolName.text = tempButton.toolInfo.GetToolInfo().ToolName;
                    tempButton.toolNum.text = "X" + tempButton.toolInfo.ToolAmount;
                    tempButton.toolName.gameObject.transform.localScale = new Vector3(15, 15, 1);
                    tempButton.toolNum.gameObject.transform.localScale = new Vector3(15, 15, 1);

                    tempButton.background.spriteName = "PropsBg";
                }
                break;
        }

    }


}
