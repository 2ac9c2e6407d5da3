/*
 * Enumerates datapool entry identifiers: Empty first, the Wks_ entries, then the Norm_ and Lwerk_
 * lists, and ClickEvent last.
 */
using Alredor.Common.Navigation;
using Alredor.Common.ClientControl;

namespace Alredor.Common.Datapool {
    /// <summary>
    /// Members are numbered from zero in declaration order, so Empty is 0 and
    /// Wks_Vergleichswerkstoffe is 1. Inserting a member shifts every later value, which matters
    /// wherever these are stored as numbers.
    /// </summary>
    public enum DatapoolIdent {
        Empty,
        Wks_Vergleichswerkstoffe,
        Wks_Analysen,
        Wks_Normen,
        Wks_Lieferwerke,
        Wks_Werkstoffdatenblätter,
        Wks_WbAllgemein,
        Wks_WbBauteil,
        Wks_WbInfo,
        Wks_WbVorgaben,
        Wks_GrfDichte,
        Wks_GrfWaAus,
        Wks_GrfWaKap,
        Wks_GrfWaLeit,
        Wks_GrfZtuKont,
        Wks_GrfZtuIso,
        Wks_GrfVerguet,
        Wks_GrfAnlass,
        Wks_GrfWarmfest,
        Wks_GrfZeitstand,
        Wks_GrfZeit02,
        Wks_GrfZeit10,
        Wks_GrfWarmstreck,
        Wks_GrfStirnAbschreck,
        Wks_GrfSonst,
        Wks_EigeneDaten,
        Norm_Werkstoffe,
        Lwerk_Werkstoffe,
        ClickEvent
}
}
