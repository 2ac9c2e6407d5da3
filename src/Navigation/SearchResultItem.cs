/*
 * Describes one group of search results: the program it belongs to, its singular and plural
 * caption keys, its images and the client control that holds the results. GetCaptionText builds
 * the translated heading from the control's current data count.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Alredor.Common.ClientControl;
using Alredor.Common.AlredorForm;

using TaldaVo.Data;

namespace Alredor.Common.Navigation
{
    public class SearchResultItem
    {
        public String CaptionUntranslatedSingular;
        public String CaptionUntranslatedPlural;
        private ISearchResultClientControl _clientControl;
        public Boolean IsClientControlToSelect;
        public Image SmallImage;
        public Image LargeImage;

        public TaldaVo.meldavelLangManager LangManager;

        public Guid PrgDatapoolId;
        public String ProgramNameUntranslated;

        /// <summary>
        /// Uses the application-wide language manager.
        /// </summary>
        public SearchResultItem(Guid prgDatapoolId, String programNameUntranslated)
            : this(AlredorApp.LangManager, prgDatapoolId, programNameUntranslated)
        {

        }

        public SearchResultItem(TaldaVo.meldavelLangManager langManager, Guid prgDatapoolId, String programNameUntranslated)
        {
            this.LangManager = langManager;
            this.PrgDatapoolId = prgDatapoolId;
            this.ProgramNameUntranslated = programNameUntranslated;
        }

        public ISearchResultClientControl ClientControl
        {
            get { return _clientControl; }
            set
            {
                _clientControl = value;
                // The large image is passed to the control only here, so LargeImage must be set
                // before ClientControl; later changes to LargeImage are not passed on.
                if (LargeImage != null)
                {
                    _clientControl.LargeCaptionImage = LargeImage;
                }
            }
        }

        public String GetCaptionText()
        {
            String programName = LangManager.GetString(ProgramNameUntranslated);
            // Counts of zero or less show the "keine" text, which is fetched through AlredorApp
            // rather than LangManager.
            String dataCountText = AlredorApp.GetString("keine");
            Int32 dataCount = ClientControl.GetDataCount();

            if (dataCount > 0)
            {
                dataCountText = dataCount.ToString();
            }

            String singularPluralCaption = LangManager.GetString(CaptionUntranslatedPlural);
            // Only a count of exactly 1 uses the singular caption; e.g. a count of 3 gives
            // "Program: 3 " followed by the plural caption.
            if (dataCount == 1)
            {
                singularPluralCaption = LangManager.GetString(CaptionUntranslatedSingular);
            }
            return String.Format("{0}: {1} {2}", programName, dataCountText, singularPluralCaption);
        }
    }
}
