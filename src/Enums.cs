/*
 * Declares the game's enumerations, none with explicit values, so each member's integer is its
 * position counted from zero, and inserting or reordering members shifts every later number.
 */
namespace MyGame
{
    /// <summary>
    /// Eighteen members, so Login is 0 and CompleteScene is 17; a raw number maps back to a member
    /// only through this order.
    /// </summary>
    public enum MessageType
    {
        Login,
        Register,
        ChangeEnergy,
        ChangePlayerName,
        ChangeNewPlayer,
        ChangeLevel,
        ChangeExperence,
        ChangeGrowth,
        ChangeConnect,
        ChangeWeapon,
        ChangeTalent,
        ChangeLastFightChar,
        UnlockCharacter,
        UnlockWeapon,
        UnlockTalent,
        GainItem,
        ReduceItem,
        CompleteScene,
    }
    public enum SkillType
    {
        Active,
        Passive,
        ISwitch,
        Orb,
    }

    public enum WeaponType
    {
        Default,
        Sword,
        Bow,
        Dart,
        Staff,
        Common,
    }

    /// <summary>
    /// Same member names as TargetTag, but the two are distinct types and convert only by an
    /// explicit cast.
    /// </summary>
    public enum PandMType
    {
        Player,
        Monster,
    }

    public enum TargetTag {
        Player,
        Monster,
    }

    public enum FSMStateID
    {
        Default,
        Idle,
        Dead,
        Attack,
        Run,
        Repair,
        SearchWay,
        SearchWayRepair,
        SearchWayAttack,
    }

    public enum FSMTriggerID
    {
        NoHealth,
        FindTarget,
        FarAway,
    }

    public enum DamageType
    {
        Physical,
        Magical,
    }

    /// <summary>
    /// Inside MyGame this name hides System.Attribute, so code here must qualify the framework type
    /// to reach it.
    /// </summary>
    public enum Attribute
    {
        Strength,
        Agility,
        Intelligence,
    }
}
