// Protocol ids (module, action) that src/ names but does not hold. The numbers are this project's
// own choice, made so that no (module, action) pair is registered by two models and each group's
// actions stay apart from the numeric actions the other models already use in the same module
// (numeric pairs in src/: module 1 actions 1,2,4,10 (+5,6 by CityModel); 2: 1,5,6,9,11,14-19;
// 5: 1-10,13,15; 6: 1; 30: 1; modules 3 and 27 unused).
//   ProtocolType.User = 1          GameUserActionType.ChangeName = 3   (CityModel also uses (User,5),(User,6))
//   ProtocolType.Build = 3         BuildActionType: GetBuildInfo 1, UpGradeBuilding 2, Addbuildqueue 3,
//                                  Speedqueue 4, CollectionProc 5, GetPaid 6, RepairBuiling 7 (CityModel: (Build,8) free actions)
//   ProtocolMap.HEROINFO_OPERATE = 2   GeneralsInfoOper 20..32 (see the enum)
//   ProtocolMap.ITEM_OPEN_OPERATE = 5  ItemOpenOper: PUT_ON_EQIP 16, PUT_OFF_EQIP 17, ONE_KEY_EQIP 18
//   ProtocolMap.GENERALS_OPERATE = 6   GOperateSub: CHANGE_POSITION 2, CHANGE_FORM 3, UPDATE_FORM 4
//   ProtocolMap.RUNES_OPERATE = 30     StoneFuInfoProtocol: SUB_EQUIP_RUNES 2, SUB_UNLOAD_RUNES 3, SUB_STRENGTHEN_RUNES 4, SUB_SALE_RUNES 5
//   ActionIds.Alchemy = 27             AlchemyActionIds: Open 1, Add 2, Makematerial 3, Getmaterial 4, Medicineinfo 5,
//                                      Makemedicine 6, FightRobList 7, FightChallenge 8, FightSnatchMulct 9

/// <summary>Protocol modules passed to SocketManager without a cast (CityModel).</summary>
public static class ProtocolType
{
    public const int User = 1;
    public const int Build = 3;
}

/// <summary>Actions of the ProtocolType.Build module.</summary>
public enum BuildActionType
{
    GetBuildInfo = 1,
    UpGradeBuilding = 2,
    Addbuildqueue = 3,
    Speedqueue = 4,
    CollectionProc = 5,
    GetPaid = 6,
    RepairBuiling = 7
}

/// <summary>Actions of the ProtocolType.User module.</summary>
public enum GameUserActionType
{
    ChangeName = 3
}

/// <summary>Protocol modules of the generals screens (GeneralsModel).</summary>
public enum ProtocolMap
{
    HEROINFO_OPERATE = 2,
    ITEM_OPEN_OPERATE = 5,
    GENERALS_OPERATE = 6,
    RUNES_OPERATE = 30
}

/// <summary>Actions of ProtocolMap.GENERALS_OPERATE.</summary>
public enum GOperateSub
{
    CHANGE_POSITION = 2,
    CHANGE_FORM = 3,
    UPDATE_FORM = 4
}

/// <summary>Actions of ProtocolMap.HEROINFO_OPERATE.</summary>
public enum GeneralsInfoOper
{
    UPDATE_TALENT = 20,
    HERO_UP = 21,
    HERO_UP_BY_ITEM = 22,
    TRANING_POS_UP_STAR = 23,
    CULTIVATE_HERO = 24,
    OPEN_TRANING_SKILLABLE = 25,
    DELETE_COLD_TIME = 26,
    TO_SUBSIDIARY = 27,
    EQUIP_MEDICAMENT = 28,
    RESET_MEDICAMENT = 29,
    MEDICAMENT_COMPOUND = 30,
    HERO_REBUILD_RECEIVE = 31,
    FIRE_HERO = 32
}

/// <summary>Actions of ProtocolMap.ITEM_OPEN_OPERATE.</summary>
public enum ItemOpenOper
{
    PUT_ON_EQIP = 16,
    PUT_OFF_EQIP = 17,
    ONE_KEY_EQIP = 18
}

/// <summary>Actions of ProtocolMap.RUNES_OPERATE.</summary>
public enum StoneFuInfoProtocol
{
    SUB_EQUIP_RUNES = 2,
    SUB_UNLOAD_RUNES = 3,
    SUB_STRENGTHEN_RUNES = 4,
    SUB_SALE_RUNES = 5
}

/// <summary>Protocol modules named by ActionIds (only Alchemy is used).</summary>
public enum ActionIds
{
    Alchemy = 27
}

/// <summary>Actions of ActionIds.Alchemy.</summary>
public enum AlchemyActionIds
{
    Open = 1,
    Add = 2,
    Makematerial = 3,
    Getmaterial = 4,
    Medicineinfo = 5,
    Makemedicine = 6,
    FightRobList = 7,
    FightChallenge = 8,
    FightSnatchMulct = 9
}
