using System;
using TaldaVo.Data;
using Alredor.Common.ClientControl;

namespace Alredor.Common.Datapool
{
    /// <summary>
    /// Der DatapoolNode ist der Container, der in der Datapool-Steuerung
    /// dargestellt wird. In der Steuerung wird nur noch der Text und der Text
    /// des Logindaten angezeigt.
    /// </summary>
    public class DatapoolNode
    {
        private string _currentText = string.Empty;
        private string _textToTranslate = string.Empty;
        private string _textDe = string.Empty;
        private string _textEn = string.Empty;
        private string _currentToolTip;
        private string _toolTipDe;
        private string _toolTipEn;
        private int _countData;
        private int _id;
        private DatapoolNode _parentNode;
        private int _imageIndex;
        private int _sortIndex;
        private Guid _dataSourceId;
        private int _datapoolIdent;
        private int _number;
        private bool _enabled;
        private TaldaVo.meldavelLangManager _langManager;
        private Guid _prgId;
        private int _startImageIndex;
        private bool _isRootNode;

        /// <summary>
        /// Eventhandler für das Click-Ereignis.
        /// </summary>
        public event EventHandler<ClickDatapoolEventArgs> Click;

        /// <summary>
        /// Number and CountData start at -1 so no count or number is shown until they are set.
        /// </summary>
        public DatapoolNode(Guid prgId, bool isRootNode, string baseText, TaldaVo.meldavelLangManager langManager,
            int imageIndex, DatapoolNode parentNode, int sortIndex)
        {
            this._textToTranslate = baseText;
            this._langManager = langManager;
            this._imageIndex = imageIndex;
            this._parentNode = parentNode;
            this._sortIndex = sortIndex;
            this._number = -1;
            this._countData = -1;
            this._enabled = true;
            this._prgId = prgId;
            this._isRootNode = isRootNode;
        }

        public DatapoolNode(Guid prgId, bool isRootNode, string baseText, int imageIndex, DatapoolNode parentNode, int sortIndex) 
            : this(prgId, isRootNode, baseText, AlredorApp.LangManager, imageIndex, parentNode, sortIndex)
        {
        }

        /// <summary>
        /// This overload and the one below with parentNode take the parent's Id as sort index, so a
        /// null parent throws.
        /// </summary>
        public DatapoolNode(Guid prgId, bool isRootNode, int imageIndex, DatapoolNode parentNode)
            : this(prgId, isRootNode, string.Empty, imageIndex, parentNode, parentNode.Id)
        {
        }

        public DatapoolNode(Guid prgId, bool isRootNode, int imageIndex)
            : this(prgId, isRootNode, string.Empty, imageIndex, null, -1)
        {
        }

        public DatapoolNode(Guid prgId, bool isRootNode, string baseText, int imageIndex, DatapoolNode parentNode)
            : this(prgId, isRootNode, baseText, imageIndex, parentNode, parentNode.Id)
        {
        }

        public DatapoolNode(Guid prgId, bool isRootNode, string baseText, int imageIndex)
            : this(prgId, isRootNode, baseText, imageIndex, null, -1)
        {
        }

        /// <summary>
        /// Rückgabe des Textes aufbereitet nach aktueller Anzeigesprache.
        /// </summary>	
        public string Text
        {
            get { return this._currentText; }
            set { this._currentText = value;}
        }

        public string TextToTranslate
        {
            get { return this._textToTranslate; }
            set { this._textToTranslate = value; }
        }

        /// <summary>
        /// Rückgabe des Textes, aufbereitet auf Deutsch.
        /// </summary>
        public string TextDe
        {
            get { return this._textDe; }
        }

        /// <summary>
        /// Rückgabe des Textes, aufbereitet auf Englisch.
        /// </summary>
        public string TextEn
        {
            get { return this._textEn; }
        }

        /// <summary>
        /// Rückgabe des QuickInfos
        /// </summary>
        public string ToolTip
        {
            get { return this._currentToolTip; }
            set { this._currentToolTip = value; }
        }

        /// <summary>
        /// Datenummer
        /// </summary>
        public int Number
        {
            get { return this._number; }
            set { this._number = value; }
        }

        /// <summary>
        /// Anzahl Datensätze
        /// </summary>
        public int CountData
        {
            get { return _countData; }
            set { _countData = value; }
        }

        public int StartImageIndex
        {
            get { return this._startImageIndex; }
            set { this._startImageIndex = value;}
        }

        /// <summary>
        /// Symbol-Index für Anzeige
        /// </summary>
        public int ImageIndex
        {
            // The returned index is offset by StartImageIndex, so the setter and getter differ
            // unless the offset is 0.
            get { return (this._startImageIndex + this._imageIndex); }
            set { this._imageIndex = value; }
        }

        public bool IsRootNode()
        {
            return this._isRootNode;
        }
        
        /// <summary>
        /// Eindeutiger Schlüssel
        /// </summary>
        public int Id
        {
            get{ return this._id; }
            set{ this._id = value; }
        }

        /// <summary>
        /// Eindeutige ID vom Elternknoten
        /// </summary>
        public int ParentId
        {
            // Root nodes without a parent report -1.
            get
            {
                int parentId = -1;
                if(_parentNode != null)
                    parentId = _parentNode.Id;
                return parentId;
            }
        }

        /// <summary>
        /// Eltern Node
        /// </summary>
        public DatapoolNode ParentNode
        {
            set { this._parentNode = value; }
        }

        /// <summary>
        /// Index für die Sortierung
        /// </summary>
        public int SortIndex
        {
            get{ return this._sortIndex; }
            set{ this._sortIndex = value; }
        }

        /// <summary>
        /// ID der Datenquelle
        /// </summary>
        public Guid DataSourceId
        {
            get{ return this._dataSourceId; }
            set{ this._dataSourceId = value; }
        }

        public int DatapoolIdent
        {
            get{ return this._datapoolIdent; }
            set{ this._datapoolIdent = value; }
        }

        public bool Enabled
        {
            get{ return this._enabled; }
            set{ this._enabled = value; }
        }

        public TaldaVo.meldavelLangManager LangManager
        {
            get{ return this._langManager; }
            set{ this._langManager = value; }
        }

        public Guid PrgId
        {
            get{ return this._prgId; }
        }

        public void OnClick(object sender, ClickDatapoolEventArgs e)
        {
            if (Click != null)
                Click(sender, e);
        }

        /// <summary>
        /// Must be called again after a language change; Text and ToolTip hold only the last
        /// computed values.
        /// </summary>
        public void Translate()
        {
            this.TranslateText();
            this.TranslateToolTip();
        }

        private void TranslateToolTip()
        {
            string currentToolTip = this._toolTipEn;
            // Any culture other than "de" falls back to English.
            if(this._langManager.Culture.ToLower() == "de")
                currentToolTip = this._toolTipDe;
            this._currentToolTip = currentToolTip;
        }

        /// <summary>
        /// Builds "count text number", e.g. count 12 and number 3 give "12 Steel 3"; values 0 or
        /// below are left out.
        /// </summary>
        private void TranslateText()
        {
            string text = "%count%%text%%number%";
            string part;
            
            // hier kann die Anzeige der Anzahl Datensätze konfiguriert
            // werden. Nachfolgend wird hier fest die Anzeige mit Leerzeichen
            // eingestellt.
            
            // das Präfix zusammenstellen
            part = string.Empty;
            if(this._countData > 0)
                part = this._countData.ToString() + " ";
            // das %count% im Text ersetzen
            text = text.Replace("%count%", part);

            // die Nummer zusammenstellen
            part = string.Empty;
            if (this._number > 0)
                part = " " + this._number.ToString();
            // das %number% ersetzen
            text = text.Replace("%number%", part);

            // den eigentlichen Namen ermitteln und token ersetzen
            if (string.IsNullOrEmpty(this._textToTranslate))
            {
                if (this._langManager.Culture.ToLower() == "de")
                    text = text.Replace("%text%", this._textDe);
                else
                    text = text.Replace("%text%", this._textEn);
            }
            else
            {
                // The key is looked up in the node's language manager, which defaults to
                // AlredorApp.LangManager.
                text = text.Replace("%text%", this._langManager.GetString(this._textToTranslate));
            }
            // Wert in public Eigenschaft setzen
            this._currentText = text;

        }

        /// <summary>
        /// Setzt einen Text fest
        /// </summary>
        /// <param name="textDe">Den Text in Deutsch</param>
        /// <param name="textEn">Den Text in Englisch</param>
        public void SetText(string textDe, string textEn)
        {
            this._textDe = textDe;
            this._textEn = textEn;
            this.TranslateText();
        }

        public void SetToolTip(string toolTipDe, string toolTipEn)
        {
            this._toolTipDe = toolTipDe;
            this._toolTipEn = toolTipEn;
            this.TranslateToolTip();
        }
    }
}
