/*
 * Drives the pre-battle screen for one scene: Open loads the last-fought character with its stored
 * weapon and three talents into working fields, then fills the character, weapon, talent, monster
 * and drop displays and arms the enter button. Choices made in the character, weapon and talent
 * sub-panels change only these working fields. Confirming a character re-runs weapon and talent
 * setup, and confirming a weapon re-runs talent setup, so each later choice is rebuilt from the
 * earlier ones. The string "null" marks an empty character, weapon or talent slot throughout.
 * Pressing enter compares the working choices with the stored character data, sends a message for
 * each difference, prepares the battle state and loads the scene, raising monster strength when
 * energy is below 20.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyGame{
/// <summary>
/// Single scene-wide panel reached through the singleton Instance; Open must be called before the
/// sub-panels or the enter button are used.
/// </summary>
public class EnterPanel :MonoSingleton<EnterPanel> {
	public GameObject enterPanel;
	public GameObject enterBtn;
	public GameObject EnergyValue;//插战体力
	public GameObject ExtraEnergy;//额外体力（购买）
	public GameObject requireEnergyText;//所需
	public GameObject SceneName;//场景名称
	
	public GameObject chImage;//角色形象，可点击更换
	public GameObject weaponImage;//武器形象，可点击更换
	/// <summary>
	/// Holds whatever sprite the weapon image has when Start runs; InitWeapon shows it again
	/// whenever the character's weapon is "null".
	/// </summary>
	private Sprite nullWeaponSprite;
	public GameObject talentImages;//根据已选角色，和武器匹配出的需要的专属技能（配置）
	public GameObject MonsterImages;//怪物类型(配置)
	public GameObject ItemPropertiesPanel;//物品属性面板
	public GameObject dropImages;//掉落物类型(配置)
	
	//角色面板
	public GameObject charChoosePanel;
	public GameObject charDiscribeText;//角色
	public GameObject charChoosedImage;//已选择的角色形象
	public GameObject charContent;//角色
	public GameObject charOkButton;//角色
	/// <summary>
	/// Working character choice. It starts as chname and changes only when a character is picked in
	/// the sub-panel; "null" means none.
	/// </summary>
	private string choosedChar;//已选择的角色

	//武器面板
	public GameObject weaponChoosePanel;
	public GameObject weaponNameText;//武器
	public GameObject weaponDiscribeText;//武器
	public GameObject weaponChoosedImage;//已选择的武器形象
	public GameObject weaponContent;//武器
	public GameObject weaponOkButton;//武器
	private string choosedWeapon;//已选择的武器

	//天赋面板
	public GameObject talentChoosePanel;
	public GameObject talentDiscribeText;//天赋
	/// <summary>
	/// Parent of the three slot buttons inside the talent panel; child a shows choosed3Talents[a].
	/// </summary>
	public GameObject talentChoosed3;//天赋/已选中的3个
	public GameObject talentContent;//天赋
	public GameObject talentSwitchButton;//交换按钮
	public GameObject talentOkButton;//天赋
	/// <summary>
	/// Working talent slots, always three entries, with "null" for an empty slot. Open and every
	/// InitTalent call refill them from the character's stored talents, so talent edits made before
	/// confirming a new character or weapon are discarded.
	/// </summary>
	private string[] choosed3Talents = new string[3];//已选择的三个天赋

	/// <summary>
	/// Character recorded by Open; the enter button compares choosedChar with it to decide whether
	/// to send a last-fight-character change.
	/// </summary>
	private string chname;//选中角色临时存储角色名字
	private string weaponname;//最后存储武器名字

	void Start () {
		// Captured before any weapon sprite is assigned, so it keeps the image's default look.
		nullWeaponSprite=weaponImage.GetComponent<Image>().sprite;
		ExtraEnergy.GetComponent<Button>().onClick.RemoveAllListeners();
		// Clearing first keeps exactly one BuyEnergy handler on the button.
		ExtraEnergy.GetComponent<Button>().onClick.AddListener(()=>BuyEnergy());
	}
	// Update is called once per frame
	void Update(){
		// Rewritten every frame so purchases and other energy changes show at once. The green/red
		// threshold of 20 matches the one the enter button uses to decide between a normal and a
		// penalised start.
		EnergyValue.GetComponent<Text>().text=Energy.Instance.energy+"/120";
		if(Energy.Instance.energy>=20){
			requireEnergyText.GetComponent<Text>().color=Color.green; 
		}else{
			requireEnergyText.GetComponent<Text>().color=Color.red; 
		}
	}
	//从介入界面获取传来的scene名称来初始化
	public void Open(string scenename){
		// The saved last-fight character may be "null", meaning no character yet; then the weapon
		// lookup is skipped.
		chname = PlayerData.LastFightChar;//选中角色默认上次战斗的角色名字
		if(chname!="null"){
			weaponname = CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == chname).Weapon;			
		}
		choosedChar=chname;
		choosedWeapon=weaponname;
		// Copies the three stored talents of the character whose name matches chname. With no
		// match, including "null", the slots keep whatever the previous Open left.
		for(int i = 0;i< CharacterManager.Instance.unlockedcharacter.Count;i++){
			if(CharacterManager.Instance.unlockedcharacter[i].Name == chname){
				for (int j = 0; j< 3; j++)
				{
				choosed3Talents[j]= CharacterManager.Instance.unlockedcharacter[i].Talents[j];
				}     
            }
		}

		SceneName.GetComponent<Text>().text=scenename;
		// Order matters: InitWeapon reads choosedChar, and InitTalent filters talents by the
		// choosedWeapon that InitWeapon has just reloaded.
		InitCharacter();
		InitWeapon();
		InitTalent();
		InitMonster(scenename);
		InitEnterPanel(scenename);
		InitDropItem(scenename);
	}
	/// <summary>
	/// Shows the current character and binds the click that opens and fills the character
	/// sub-panel; the list is rebuilt on every opening.
	/// </summary>
	private void InitCharacter(){//初始化以及点击角色绑定按钮
		if(choosedChar!="null"){
    		chImage.GetComponent<Image>().sprite=CharacterSprite.Getsprites(choosedChar);
		}
		chImage.GetComponent<Button>().onClick.RemoveAllListeners();
		chImage.GetComponent<Button>().onClick.AddListener(()=>{//角色形象添加点击，所有按键更换角色可以用
			//显示面板
			charChoosePanel.SetActive(true);
			//初始化已选择的角色头像
			charChoosedImage.GetComponent<Image>().sprite=CharacterSprite.Getsprites(choosedChar);
			//初始化初始化已选择的头像下方的角色名称
			if(choosedChar!="null"){
				charDiscribeText.SetActive(true);
				charDiscribeText.GetComponent<Text>().text=CharacterNameIndex.Instance.getCharName[choosedChar];
			}else{
				charDiscribeText.SetActive(false);
			}
			//角色内容
			for(int i=0;i<CharacterManager.Instance.unlockedcharacter.Count;i++){
				// Slots are reused by index, so child i shows unlocked character i; charContent
				// needs at least as many children as unlocked characters, and children beyond that
				// count keep their earlier state.
				charContent.transform.GetChild(i).gameObject.SetActive(true);
				charContent.transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite=CharacterSprite.Getsprites(CharacterManager.Instance.unlockedcharacter[i].Name);//初始化头像
				if(CharacterManager.Instance.unlockedcharacter[i].Name==choosedChar){//显示已选择图片
					charContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
				}else{
					charContent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
				}
				// The handler recovers the character with int.Parse(btn.name), so each child must
				// be named by its own index, e.g. the third child "2".
				Button btn=charContent.transform.GetChild(i).GetComponent<Button>();
				if(btn==null){
					btn = charContent.transform.GetChild(i).gameObject.AddComponent<Button>();
				}
				btn.onClick.RemoveAllListeners();
				btn.onClick.AddListener(()=>{
					// Clears every selection mark before marking the clicked one, so at most one
					// entry is marked.
					for(int j=0;j<CharacterManager.Instance.unlockedcharacter.Count;j++){
						charContent.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
					}//上方
					btn.transform.GetChild(0).gameObject.SetActive(true);//下方
					choosedChar=CharacterManager.Instance.unlockedcharacter[int.Parse(btn.name)].Name;
					charChoosedImage.GetComponent<Image>().sprite=CharacterSprite.Getsprites(choosedChar);
					charDiscribeText.SetActive(true);
					charDiscribeText.GetComponent<Text>().text=CharacterNameIndex.Instance.getCharName[choosedChar];
				});
			}
			charOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
			// Confirming re-runs InitWeapon, which reloads the new character's stored weapon and
			// so drops any weapon picked earlier, then InitTalent to rebuild the slots for that
			// weapon.
			charOkButton.GetComponent<Button>().onClick.AddListener(()=>{//确认按键>chImage.Getsprite() weapon名字清空 talent全部消失。
				charChoosePanel.SetActive(false);
				chImage.GetComponent<Image>().sprite=CharacterSprite.Getsprites(choosedChar);
				InitWeapon();
				InitTalent();
		    });
		});
	}
	/// <summary>
	/// Does nothing when no character is chosen, leaving the weapon image and its click handler as
	/// they were.
	/// </summary>
	private void InitWeapon(){//条件：无condition
		if(choosedChar!="null"){
			// Always resets the working weapon to the character's stored one, which is why the
			// character OK handler calls this.
			choosedWeapon=CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Weapon;
			if(choosedWeapon=="null")
			{
				if(nullWeaponSprite!=null){
					weaponImage.GetComponent<Image>().sprite=nullWeaponSprite;
				}
			}else{
				weaponImage.GetComponent<Image>().sprite=WeaponSprite.Getsprites(choosedWeapon);
			}
			// InitWeapon runs again on each character confirm; clearing first stops panel-opening
			// handlers from piling up.
			weaponImage.GetComponent<Button>().onClick.RemoveAllListeners();
		
			weaponImage.GetComponent<Button>().onClick.AddListener(()=>{
				//显示面板
				weaponChoosePanel.SetActive(true);
				//初始化已选择的武器形象
				weaponChoosedImage.GetComponent<Image>().sprite=WeaponSprite.Getsprites(choosedWeapon);
				//初始化已选择的武器名称和描述
				weaponNameText.GetComponent<Text>().text=WeaponNameIndex.Instance.getWeaponName[choosedWeapon];
				weaponDiscribeText.GetComponent<Text>().text=WeaponNameIndex.Instance.getWeaponSkill[choosedWeapon];
				//武器内容
				for(int v=0;v<WeaponManger.Instance.unlockedWeapon.Count;v++){
					weaponContent.transform.GetChild(v).gameObject.SetActive(true);
					weaponContent.transform.GetChild(v).GetChild(1).GetComponent<Image>().sprite=WeaponSprite.Getsprites(WeaponManger.Instance.unlockedWeapon[v].weaponId);//初始化头像
					if(WeaponManger.Instance.unlockedWeapon[v].weaponId==choosedWeapon){//显示已选择图片
						weaponContent.transform.GetChild(v).GetChild(0).gameObject.SetActive(true);
					}else{
						weaponContent.transform.GetChild(v).GetChild(0).gameObject.SetActive(false);
					}
					Button btn=weaponContent.transform.GetChild(v).GetComponent<Button>();
					if(btn==null){
						btn = weaponContent.transform.GetChild(v).gameObject.AddComponent<Button>();
					}
					btn.onClick.RemoveAllListeners();
					btn.onClick.AddListener(()=>{
						for(int k=0;k<WeaponManger.Instance.unlockedWeapon.Count;k++){
							weaponContent.transform.GetChild(k).GetChild(0).gameObject.SetActive(false);
						}//上方
						btn.transform.GetChild(0).gameObject.SetActive(true);//下方
						// The weapon is looked up by the clicked child's name, read as an index
						// into unlockedWeapon.
						choosedWeapon=WeaponManger.Instance.unlockedWeapon[int.Parse(btn.name)].weaponId;
						weaponChoosedImage.GetComponent<Image>().sprite=WeaponSprite.Getsprites(choosedWeapon);
						weaponNameText.GetComponent<Text>().text=WeaponNameIndex.Instance.getWeaponName[choosedWeapon];
						weaponDiscribeText.GetComponent<Text>().text=WeaponNameIndex.Instance.getWeaponSkill[choosedWeapon];
				   });
				}
				weaponOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
				weaponOkButton.GetComponent<Button>().onClick.AddListener(()=>{
					weaponChoosePanel.SetActive(false);
					weaponImage.GetComponent<Image>().sprite=WeaponSprite.Getsprites(choosedWeapon);
                    // After the weapon is committed, InitTalent empties any equipped talent whose
                    // type no longer fits it.
                    weaponname=choosedWeapon;
					InitTalent();
				});
				   
			});
		}
		
	}//条件：1.choosedChar
	/// <summary>
	/// Rebuilds the three talent slots for the chosen character and weapon and binds each slot to
	/// open the talent sub-panel. Nothing happens while no character is chosen.
	/// </summary>
	private void InitTalent(){//条件：1.chSprite(已经存储有chname)2.wpSprite(已经存储有wpname)
		if(choosedChar!="null"){
		   //已选定角色
		   for(int i=0;i< CharacterManager.Instance.unlockedcharacter.Count;i++) {
		   		if( CharacterManager.Instance.unlockedcharacter[i].Name==choosedChar){
				   //已选定武器
				   for(int j=0;j<3;j++){//调取天赋
				       choosed3Talents[j]= CharacterManager.Instance.unlockedcharacter[i].Talents[j];
				       //选中的天赋跟武器不符合设为null
				       if(TalentNameIndex.Instance.GetTalentType(choosed3Talents[j])!=WeaponNameIndex.Instance.GetWeaponType(choosedWeapon)
				       && TalentNameIndex.Instance.GetTalentType(choosed3Talents[j])!=WeaponType.Common){
					       choosed3Talents[j]="null";
				       }
				       if(choosed3Talents[j]!="null"){//设置天赋图片
						  talentImages.transform.GetChild(j).GetChild(0).GetComponent<Image>().sprite=SkillSprite.Getsprites(choosed3Talents[j]); 
						  talentImages.transform.GetChild(j).GetChild(0).gameObject.SetActive(true);
						}else{
						  talentImages.transform.GetChild(j).GetChild(0).gameObject.SetActive(false); 
						}
						
						// All three slot buttons open the same panel; the slot index j does not
						// change what the panel shows.
						Button talentBtn=talentImages.transform.GetChild(j).gameObject.GetComponent<Button>();
						if(talentBtn==null){
						  talentBtn=talentImages.transform.GetChild(j).gameObject.AddComponent<Button>(); 
						}
   						talentBtn.onClick.RemoveAllListeners();
						//绑定总天赋面板按钮条件：武器已选中
						talentBtn.onClick.AddListener(()=>{
							//显示面板
							talentChoosePanel.SetActive(true);
							//初始化文本
							talentDiscribeText.GetComponent<Text>().text="";
							//关闭面板时判断cho!=-1则消失
							int chosenIndex=-1;
							talentOkButton.GetComponent<Button>().onClick.RemoveAllListeners();
							talentOkButton.GetComponent<Button>().onClick.AddListener(()=>{
								talentChoosePanel.SetActive(false);
								talentSwitchButton.SetActive(false);
								// Redraws the three slots on the main panel from choosed3Talents,
								// so equips and unequips made in the panel show only after OK.
								for(int s=0;s<3;s++){
							  		talentImages.transform.GetChild(s).GetChild(0).GetComponent<Image>().sprite=SkillSprite.Getsprites(choosed3Talents[s]); 
						           if(choosed3Talents[s]=="null"){
								   	talentImages.transform.GetChild(s).GetChild(0).gameObject.SetActive(false);
								   }else{
								   	talentImages.transform.GetChild(s).GetChild(0).gameObject.SetActive(true);
								   }
							    }
								if(chosenIndex!=-1){
									talentContent.transform.GetChild(chosenIndex).GetChild(0).gameObject.SetActive(false);
								}
							});
							   
							//初始化已选中的天赋的
						  	for(int a=0;a<3;a++){
							  	  if(choosed3Talents[a]!="null"){
							         talentChoosed3.transform.GetChild(a).GetChild(0).GetComponent<Image>().sprite=SkillSprite.Getsprites(choosed3Talents[a]); 
							         talentChoosed3.transform.GetChild(a).GetChild(0).gameObject.SetActive(true);
							      }else{
							  	     talentChoosed3.transform.GetChild(a).GetChild(0).gameObject.SetActive(false);
							      }
							
						       // Each equipped-slot button finds its slot through
						       // int.Parse(button.name), so these children must be named "0", "1"
						       // and "2".
						       Button button=talentChoosed3.transform.GetChild(a).GetComponent<Button>();
						       if(button==null){
						         button=talentChoosed3.transform.GetChild(a).gameObject.AddComponent<Button>(); 
						       }
					           button.onClick.RemoveAllListeners();
							   button.onClick.AddListener(()=>{
								
								  if(choosed3Talents[int.Parse(button.name)]!="null"){
							         talentDiscribeText.GetComponent<Text>().text=TalentNameIndex.Instance.getTalentDescribe[choosed3Talents[int.Parse(button.name)]];
								     talentSwitchButton.SetActive(true);
								     talentSwitchButton.GetComponentInChildren<Text>().text="卸下";
								     talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
								     // Unequipping empties the slot at once, but the main panel
								     // shows it only after OK.
								     talentSwitchButton.GetComponent<Button>().onClick.AddListener(()=>{
									   choosed3Talents[int.Parse(button.name)]="null";
									   talentChoosed3.transform.GetChild(int.Parse(button.name)).GetChild(0).GetComponent<Image>().sprite=null;
									   talentChoosed3.transform.GetChild(int.Parse(button.name)).GetChild(0).gameObject.SetActive(false);
								   });
								  }
							   });
						     }						   
						 
						     //绑定左上角按键
						     List<Talent> talentCanChoose = new List<Talent>();
						     //符合武器类型（&通用）
						     talentCanChoose= TalentManager.Instance.unlockedTalentSkills.FindAll(t=>TalentNameIndex.Instance.GetTalentType(t.talentId)==WeaponNameIndex.Instance.GetWeaponType(choosedWeapon)
						     || TalentNameIndex.Instance.GetTalentType(t.talentId)==WeaponType.Common);
						     //关闭所有天赋Button
						     for(int b=0;b<TalentManager.Instance.unlockedTalentSkills.Count;b++){
						        // Hides at most as many entries as there are children, even when
						        // more talents are unlocked.
						        if(b>=talentContent.transform.childCount)//如果符合指令的已解锁天赋大于按钮数量不遍历
						    	       break;
						        talentContent.transform.GetChild(b).gameObject.SetActive(false);
						     }
						     //绑定下面天赋按钮
						     for(int r=0;r<talentCanChoose.Count;++r){
							  //只展示符合武器的天赋
							   talentContent.transform.GetChild(r).gameObject.SetActive(true);
							   // Entry r shows candidate r, so talentContent needs at least as
							   // many children as there are candidates.
							   talentContent.transform.GetChild(r).GetChild(1).GetComponent<Image>().sprite=SkillSprite.Getsprites(talentCanChoose[r].talentId);
						       //绑定原始的天赋按钮
						       Button btn=talentContent.transform.GetChild(r).GetComponent<Button>();
						       if(btn==null){
						          btn=talentContent.transform.GetChild(r).gameObject.AddComponent<Button>(); 
						       }
					           btn.onClick.RemoveAllListeners();
							   btn.onClick.AddListener(()=>{
								   // The candidate is chosen by the button's name read as an index
								   // into talentCanChoose, so entry names must match their
								   // positions.
								   talentDiscribeText.GetComponent<Text>().text=talentCanChoose[int.Parse(btn.name)].talentDiscribe;
								   talentContent.transform.GetChild(int.Parse(btn.name)).GetChild(0).gameObject.SetActive(true);
								   if(chosenIndex!=-1){
								   	  // Only the previously highlighted entry is cleared; clicking
								   	  // the same entry twice keeps its highlight.
								   	  if(chosenIndex!=int.Parse(btn.name)){
									      talentContent.transform.GetChild(chosenIndex).GetChild(0).gameObject.SetActive(false);
								      } 
								   }
								   chosenIndex = int.Parse(btn.name);
								   //装备键
								   bool isEquipped=false;
								   for(int k=0;k<3;k++){
								   		// A talent already in any slot gets a label and no action,
								   		// so it cannot be equipped twice.
								   		if(talentCanChoose[int.Parse(btn.name)].talentId==choosed3Talents[k]){
									   		isEquipped=true;
								   		}
								   }
								   if(isEquipped){
									   talentSwitchButton.SetActive(true);
								       talentSwitchButton.GetComponentInChildren<Text>().text="已装备";
								       talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
								   }else{
								   	   // Full means no slot holds "null".
								   	   bool isFull=true;
									   for(int l=0;l<choosed3Talents.Length;++l){
									   	  if(choosed3Talents[l]=="null"){
									   		  isFull = false;
									      }
									   }
									   if(!isFull){//没满
								   		    talentSwitchButton.SetActive(true);
								            talentSwitchButton.GetComponentInChildren<Text>().text="装备";
									   }else{//满了
									   		talentSwitchButton.SetActive(true);
								            talentSwitchButton.GetComponentInChildren<Text>().text="已满";
									   }
									   //未满装备或已满无法装备
								       talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
								       // Fills the first "null" slot, e.g. slots {A, "null",
								       // "null"} become {A, X, "null"}. When all three are full
								       // the loop finds no empty slot and the press changes
								       // nothing.
								       talentSwitchButton.GetComponent<Button>().onClick.AddListener(()=>{
								   		   for(int m=0;m<choosed3Talents.Length;++m){
									   		  if(choosed3Talents[m]=="null"){
									      		 choosed3Talents[m]=talentCanChoose[int.Parse(btn.name)].talentId;
												 talentChoosed3.transform.GetChild(m).GetChild(0).GetComponent<Image>().sprite=SkillSprite.Getsprites(talentCanChoose[int.Parse(btn.name)].talentId);//装备
						                         talentChoosed3.transform.GetChild(m).GetChild(0).gameObject.SetActive(true);
											     talentSwitchButton.SetActive(true);
								                 talentSwitchButton.GetComponentInChildren<Text>().text="已装备";
												 talentSwitchButton.GetComponent<Button>().onClick.RemoveAllListeners();
									             break;
									   		  }
								   		   }
								       }); 
							        }
							   });
						     }
						 
					 });  
		 		}
		   	}
		
		   }
		}
	}
	/// <summary>
	/// Shows one image per monster type configured for the scene; a scene without an entry shows
	/// none.
	/// </summary>
	private void InitMonster(string scenename){//初始化：1.SceneIndex：SceneColumn：Monster
		//遍历子物体全部清空
		for(int i=0;i<MonsterImages.transform.childCount;++i){
			// Hides every child first so leftovers from a previous scene never show.
			MonsterImages.transform.GetChild(i).gameObject.SetActive(false);
		}
		//根据话题分拣展示
		if(SceneM.Instance.MonsterType.ContainsKey(scenename)){
			for(int i=0;i<SceneM.Instance.MonsterType[scenename].Count;++i){
				// Child i shows monster i, so MonsterImages needs at least as many children as the
				// scene has monster types.
				MonsterImages.transform.GetChild(i).gameObject.SetActive(true);
				MonsterImages.transform.GetChild(i).GetComponent<Image>().sprite=MonsterSprite.Getsprites(SceneM.Instance.MonsterType[scenename][i]);
	        }
		}
	}//根据Monster生成相应数量的image
	/// <summary>
	/// Shows the scene's drop items and binds each to an item details popup; a scene without an
	/// entry shows none.
	/// </summary>
	private void InitDropItem(string scenename){//初始化：1.SceneIndex：SceneColumn：DropItem
		//清空
		for(int i=0;i<dropImages.transform.childCount;++i){
			dropImages.transform.GetChild(i).gameObject.SetActive(false);
		}
		//分拣
		if(SceneM.Instance.dropItem.ContainsKey(scenename)){
			for(int i=0;i<SceneM.Instance.dropItem[scenename].Count;++i){
				dropImages.transform.GetChild(i).gameObject.SetActive(true);
				//以物品名作为物体名，点击时据此查找物品
				dropImages.transform.GetChild(i).gameObject.name=SceneM.Instance.dropItem[scenename][i];
				dropImages.transform.GetChild(i).GetComponent<Image>().sprite=ItemSprite.Getsprites(SceneM.Instance.dropItem[scenename][i]);
				Button button=dropImages.transform.GetChild(i).GetComponent<Button>();
				// Unlike the character, weapon and talent lists, this expects each drop child to
				// already carry a Button.
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(()=>{
					//打开面板
					ItemPropertiesPanel.SetActive(true);
					//给面板的下方的X绑定X
					ItemPropertiesPanel.transform.GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
					// Child 1 of the popup is its close button; child 2 holds the name, image,
					// description and count in that order.
					ItemPropertiesPanel.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(()=>{
					    //关闭面板
				       	ItemPropertiesPanel.SetActive(false);
					});
					//更新物理属性 1：名字 2：图片 3：描述 4：数量
					ItemPropertiesPanel.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().text=Item.ItemNameDic[button.name];
					ItemPropertiesPanel.transform.GetChild(2).GetChild(1).GetComponent<Image>().sprite=ItemSprite.Getsprites(button.name);
					ItemPropertiesPanel.transform.GetChild(2).GetChild(2).GetComponent<Text>().text=Item.ItemDescribeDic[button.name];
					// The count shown is the player's holding from Item.ItemDictionary, not a drop
					// amount.
					ItemPropertiesPanel.transform.GetChild(2).GetChild(3).GetChild(0).GetComponent<Text>().text=Item.ItemDictionary[button.name].ToString();
				});
						
			}
		}
	}//根据DropItem生成相应数量的image
	/// <summary>
	/// Binds the start action to the working choices. Both branches send the same change messages
	/// and load the scene, and differ only in the monster enhancement they set.
	/// </summary>
	private void InitEnterPanel(string scenename){//条件：前面完成后才能进入界面
		enterBtn.GetComponent<Button>().onClick.RemoveAllListeners();
		enterBtn.GetComponent<Button>().onClick.AddListener(()=>{
			// At 20 or more energy the start is immediate with no monster enhancement.
			if(Energy.Instance.energy>=20){
				 //发包存储角色和武器
				if(choosedChar!=chname){
					// Messages are sent only for values that differ from the stored data, one per
					// changed weapon or talent slot.
					MessageManager.ChangeandSend(MessageType.ChangeLastFightChar,choosedChar);
				}
				if(choosedWeapon!=CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Weapon){
					MessageManager.ChangeandSend(MessageType.ChangeWeapon,choosedChar,choosedWeapon);
				}
				//发包存储天赋
				for(int i=0;i<3;i++){
					// Each slot is compared by position, so swapping two talents between slots
					// sends two messages.
					if(choosed3Talents[i]!=CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Talents[i]){
						MessageManager.ChangeandSend(MessageType.ChangeTalent,choosedChar,i.ToString(),choosed3Talents[i]);
				   }
				}
				//属性初始化
				ChuZhan.Instance.InitAttribue(choosedChar);
				ChuZhan.Instance.skills=ChosenSkills();
				ChuZhan.Instance.MonsterEnhance=0;
				//进场
			     Common.LoadScene(scenename);

				
			}else{//提示界面：“防护服能源不足，负荷增加，关卡内怪物属性将上升90%。是否确认探索？”
				// The percentage is (20 - energy) * 2, e.g. energy 5 gives (20 - 5) * 2 = 30; the
				// battle starts only if the player confirms.
				TipPanel.Instance.Open($"防护服能源不足，负荷增加，关卡内怪物属性将上升{(20-Energy.Instance.energy)*2}%。是否确认探索？");
				TipPanel.Instance.okBtn.GetComponent<Button>().onClick.RemoveAllListeners();
				TipPanel.Instance.okBtn.GetComponent<Button>().onClick.AddListener((()=>{
					//发包存储角色和武器
					if(choosedChar!=chname){
						MessageManager.ChangeandSend(MessageType.ChangeLastFightChar,choosedChar);
					}
					if(choosedWeapon!=CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Weapon){
						MessageManager.ChangeandSend(MessageType.ChangeWeapon,choosedChar,choosedWeapon);
					}
					//发包存储天赋
					for(int i=0;i<3;i++){
						if(choosed3Talents[i]!=CharacterManager.Instance.unlockedcharacter.Find(c => c.Name == choosedChar).Talents[i]){
							MessageManager.ChangeandSend(MessageType.ChangeTalent,choosedChar,i.ToString(),choosed3Talents[i]);
					   }
					}
					//属性初始化
					ChuZhan.Instance.InitAttribue(choosedChar);
					ChuZhan.Instance.skills=ChosenSkills();
					// Uses the same formula as the prompt, so the value stored matches the
					// percentage shown.
					ChuZhan.Instance.MonsterEnhance=(20-Energy.Instance.energy)*2;
					//关闭提示
					TipPanel.Instance.Cancel();
					//进场
					Common.LoadScene(scenename);
				}));
				
			}
			
		});
		// The panel becomes visible here, after the character, weapon, talent and monster setup;
		// Open fills the drop items right after this.
		enterPanel.SetActive(true);
	}
	/// <summary>
	/// The chosen talents as the hero's skills: an empty slot ("null"), or a talent that has no
	/// Skill_ class, gives none.
	/// </summary>
	private string[] ChosenSkills(){
		// With slots {"A", "null", "B"}, where only the type MyGame.Skill_A exists, the result is
		// {"A", null, null}; the array keeps three entries.
		return System.Array.ConvertAll(choosed3Talents,t=>t=="null"||System.Type.GetType("MyGame.Skill_"+t)==null?null:t);
	}
	public void BuyEnergy(){
		// The prompt always opens, whether or not the player can afford the exchange.
		TipPanel.Instance.Open($"要使用50能量水晶换取60点能量吗？");
		TipPanel.Instance.okBtn.GetComponent<Button>().onClick.RemoveAllListeners();
		// The crystal balance is checked when the prompt opens, not when OK is pressed.
		if(Item.ItemDictionary["Item_Diamond"]>=50){
			TipPanel.Instance.okBtn.GetComponent<Button>().onClick.AddListener((()=>{
				MessageManager.ChangeandSend(MessageType.ReduceItem,"Item_Diamond","50");
				MessageManager.ChangeandSend(MessageType.GainItem,"Item_Energy","60");
				// The local energy is raised alongside the messages so Update shows the new value
				// on the next frame.
				Energy.Instance.energy+=60;
				TipPanel.Instance.Cancel();
			}));
		}else{
			// OK has no handler on this path, since its listeners were cleared above.
			TipPanel.Instance.LogError("能量水晶不足");
		}
		
	}
}
}
