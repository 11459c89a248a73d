/*
 * On start in the Main scene, briefly activates and then deactivates each assigned panel, so their
 * scripts go through their first activation while the panels stay hidden. It then opens the fight
 * and solo panels when the player returns from Solo and IsNewPlayer is not "2".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MyGame
{
    public class OnEnterMain : MonoBehaviour
    {
        public GameObject CharacterP;
        public GameObject WeaponP;
        public GameObject TalentP;
        public GameObject WarehouseP;
        public GameObject ShopP;
        public GameObject TipP;
        public GameObject FightP;
        public GameObject SoloP;
        public GameObject SupplyP;
        private void Start()
        {
            // The scene name must match exactly; in any other scene nothing happens.
            if(SceneManager.GetActiveScene().name == "Main")
            {
                // Unassigned panels are skipped. FightP and SoloP get no such check, so they must
                // be assigned whenever the Solo branch runs.
                if(CharacterP)
                {
                    CharacterP.SetActive(true);
                    CharacterP.SetActive(false);
                }
                if(WeaponP)
                {
                    WeaponP.SetActive(true);
                    WeaponP.SetActive(false);
                }
                if(TalentP)
                {
                    TalentP.SetActive(true);
                    TalentP.SetActive(false);
                }
                if(TipP)
                {
                    TipP.SetActive(true);
                    TipP.SetActive(false);
                }
                if(WarehouseP)
                {
                    WarehouseP.SetActive(true);
                    WarehouseP.SetActive(false);
                }
                if(ShopP)
                {
                    ShopP.SetActive(true);
                    ShopP.SetActive(false);
                }
                if(SupplyP)
                {
                    SupplyP.SetActive(true);
                    SupplyP.SetActive(false);
                }
                // Both conditions are plain string comparisons; a null sceneName simply fails the
                // first one.
                if(PlayerData.sceneName == "Solo" && PlayerData.IsNewPlayer !="2")
                {
                    FightP.SetActive(true);
                    SoloP.SetActive(true);
                    // Clearing sceneName stops the panels from reopening on the next load of Main.
                    PlayerData.sceneName = "";
                }
            }
        }

    }
}
