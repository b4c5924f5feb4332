/// <summary>
/// 0 is not chosen. ToString() is the suffix of INTERFACE_TEXT_LIST_; text 299 + value names it.
/// </summary>
public enum ELANGUAGE_TYPE
{
    KOR = 1,
    ENG,
    GER,
    JPN,
    CHN_tr,
    CHN_si,
    SPA,
    POR,
    RUS,
    ITA,
    TUR,
    IDN,
    THA,
    VTN,
    FRA,
    DAN,
    HIN,
    SWE,
    FIN,
    NOR,
    DUT,
    CRO,
    SWI,
    POL,
}
