/*
 * Declares the enumerations shared across Alredor.Common. AnalyseArt and AlredorDetailTableStyle
 * set explicit numbers. Every other enum here takes implicit values counted from 0 in declaration
 * order, so inserting or reordering members changes the numbers of all members that follow.
 * AnalyseArt is the one whose numbers WerkstoffHelper compares directly with the wks_analyse
 * column.
 */
namespace Alredor.Common
{
    public enum SettingName
    {
        LicenseName,
        LicenseCompany,
        AlredorActivateCode,
        AlredorLicenseCode,
        MRomActivateCode,
        MRomLicenseCode,
        MRomProductName,
        MRomProductCode,
        StrActivateCode,
        StrLicenseCode,
        StrProductName,
        StrProductCode,
        DataVersion,
        LastExportDate,
        LastDataCheck,
        Copyright,
        UpdateRunning,
        ShowOldDataMessage,
    }

    public enum PropertyName
    {
        Culture,
        SingleUser,
        DataSource,
        DockManagerStream,
        SelectFirstRecordDatapool,
        SearchAddOnsOnStart,
        WbBauteilShowAll,
        ShowStartFooter,
        SingleSearchWerkstoffe,
        SingleSearchWerkstoffgruppen,
        SingleSearchNorm,
        SingleSearchLWerk,
        SingleSearchDaten,
        AllSearchItems,
        AllSearchCheckedWerkstoffe,
        AllSearchCheckedNormen,
        AllSearchCheckedLWerk,
        NotFound,
        SucheAnalyse_C,
        SucheAnalyse_Si,
        SucheAnalyse_Mn,
        SucheAnalyse_P,
        SucheAnalyse_S,
        SucheAnalyse_Cr,
        SucheAnalyse_Mo,
        SucheAnalyse_Ni,
        SucheAnalyse_W,
        SucheAnalyse_V,
        SucheAnalyse_Co,
        SucheAnalyse_Ti,
        SucheAnalyse_Cu,
        SucheAnalyse_Al,
        SucheAnalyse_Nb,
        SucheAnalyse_B,
        Suchverlauf_speichern,
        Suchverlauf_anzahl,
        SucheAnalyse_Grenzgehalt10020,
        LeftMargin,
        RightMargin,
        TopMargin,
        BottomMargin,
        ViewCoordLeftPos,
        ViewCoordRightPos,
        ViewCopyright,
        LastAnalyseStirn,
        ZtuIsoLastAbsId,
        ZtuKontLastAbsId,
        PfadEigeneDaten,
        PrintWksDatenblattValidOnly,
        PrintVglAlwaysOnNextPage,
        PrintVglStandardOnly,
        PrintVglValidOnly,
        AbsMax8000,
        TerminalServer,
        BackupPath,
        IsIntern,
        NormenExportPath,
        ModuleListApplication,
        ModuleListUser,
        ProxySettings,
        UpdateUserName,
        UpdatePasswort
    }

    /// <summary>
    /// Contained is the only member, with value 0.
    /// </summary>
    public enum SearchOption
    {
        Contained
    }

    public enum SearchIn
    {
        Wks,
        Norm,
        LWerk,
        Eigene,
        MRom,
        Str,
    }

    /// <summary>
    /// Numbering starts at 1, so a wks_analyse of 0 matches no member; the wks_analyse=2 filters in
    /// WerkstoffHelper's SQL select Eigene rows.
    /// </summary>
    public enum AnalyseArt
    {
        Keine = 1,
        Eigene = 2,
        Fremde = 3
    }

    /// <summary>
    /// Implicit values run from License = 0 to MELDAVEL = 5.
    /// </summary>
    public enum AlredorVersion
    {
        License, Basis, X, XL, XXL, MELDAVEL
    }

    /// <summary>
    /// Style indices of AlredorDetailTable: each number is the position at which its constructor
    /// registers that cell style.
    /// </summary>
    public enum AlredorDetailTableStyle
    {
        /// <summary>
        /// No names exist for positions 0, 1 and 4, so those styles cannot be chosen through this
        /// enum.
        /// </summary>
        Standard = 2,
        Kategorie = 3,
        StandardBoldLeft = 5,
        StandardBoldRight = 6,
        StandardRight = 7,
        StatusInvalid = 8,
        StandardBoldTopLeft = 9
    }

    /// <summary>
    /// None is 0, the default value of an unset field of this type.
    /// </summary>
    public enum WksNummerSearchForm
    {
        None,
        WksNummerExact,
        WksNummerFragment
    }

}
