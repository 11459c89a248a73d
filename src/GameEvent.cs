/*
 * Lists event identifiers as a plain enum, numbered from zero in declaration order.
 */
namespace MyGame {
    /// <summary>
    /// Seventeen members, so LoginSucc is 0 and CompleteSceneSucc is 16.
    /// </summary>
    public enum GameEvent {
        LoginSucc,
        LoginFail,
        RegisterFail,
        ChangeNewPlayerSucc,
        ChangeLastPlayChar,
        ChangeLevelSucc,
        ChangeExperenceSucc,
        ChangeGrowthSucc,
        ChangeConnectSucc,
        ChangeWeaponSccc,
        ChangeTalentSccc,
        UnlockCharacterSucc,
        UnlockTalentSucc,
        UnlockWeaponSucc,
        GainItemSucc,
        ReduceItemSucc,
        CompleteSceneSucc,
    }
}
