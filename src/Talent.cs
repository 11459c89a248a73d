/*
 * Plain data record describing one weapon talent, with its identifying text and its point and gold
 * costs. It has no behavior or validation of its own.
 */
namespace MyGame
{
    public class Talent
    {
        //武器类型
        public WeaponType talentWeaponType;

        //技能Id
        public string talentId;

        //技能名
        public string talentName;

        //技能描述
        public string talentDiscribe;

        //技能点上限
        public int talentUpperCost;

        //技能金币消耗
        public int goldCost;
    }
}
