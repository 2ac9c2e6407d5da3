/*
 * Translates the visible texts of WinForms and DevExpress UI elements through GetString, using
 * each element's Tag to remember its text from before the first translation. On a first call the
 * current caption or text is copied into the Tag, or a dictionary of originals is stored there.
 * Each call then sets the visible text from GetString of that stored original, so translating
 * again after a language change looks up the original key, not an already translated string.
 * Translate(Control) picks an overload by runtime type and recurses into child controls, while the
 * ribbon and docking overloads are reached only by direct calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using TaldaVo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Alredor.Common
{
    public class AlredorLanguageManager : meldavelLangManager
    {
        public AlredorLanguageManager(string baseName, Type assemblyType)
            : base(baseName, assemblyType)
        {
            // Set in the constructor so the flag is already on before any Translate call falls
            // back to the base class.
            base.SaveBaseTextInTag = true;
        }

        /// <summary>
        /// Calls bind by declared type, so the cast is what selects the lookup overload below;
        /// every other container is left to the base class.
        /// </summary>
        public void Translate(IContainer container)
        {
            if (container is RepositoryItemLookUpEdit)
            {
                Translate((RepositoryItemLookUpEdit)container);
            }
            else
            {
                base.Translate(container);
            }
        }

        /// <summary>
        /// Central dispatcher: each branch casts so the call binds to a more specific overload,
        /// since passing a Control would land here again. Picture editors are skipped entirely,
        /// children included.
        /// </summary>
        public void Translate(Control control)
        {
            if (control is PictureEdit) return;

            // A text editor matching none of the branches below, such as a plain TextEdit, is left
            // untouched; base.Translate is not called for it.
            if (control is TextEdit)
            {
                // Kept outside the else-if chain: a LookUpEdit, which derives from LookUpEditBase,
                // gets its column captions here and then its buttons in the LookUpEditBase branch.
                if (control is LookUpEdit)
                {
                    Translate((LookUpEdit)control);
                }

                // More derived editor types are tested before the types they inherit from, with
                // ButtonEdit last, so each editor reaches its most specific overload.
                if (control is ImageComboBoxEdit)
                {
                    Translate((ImageComboBoxEdit)control);
                }
                else if (control is LookUpEditBase)
                {
                    Translate((LookUpEditBase)control);
                }
                else if (control is ComboBoxEdit)
                {
                    Translate((ComboBoxEdit)control);
                }
                else if (control is HyperLinkEdit)
                {
                    Translate((HyperLinkEdit)control);
                }
                else if (control is ButtonEdit)
                {
                    Translate((ButtonEdit)control);
                }
            }
            else
            {
                if (control is RadioGroup)
                {
                    Translate((RadioGroup)control);
                }
                else if (control is GridControl)
                {
                    Translate((GridControl)control);
                }
                else if (control is NavBarControl)
                {
                    Translate((NavBarControl)control);
                }
                else if (control is XtraUserControl)
                {
                    Translate((XtraUserControl)control);
                }
                else if (control is XtraForm)
                {
                    Translate((XtraForm)control);
                }
                else if (control is BaseButton)
                {
                    Translate((BaseButton)control);
                }
                else
                {
                    // Fallback: the base class translates the control itself, then each child goes
                    // back through this dispatcher, so plain container controls pass translation
                    // down to nested editors, grids and forms.
                    base.Translate(control);
                    if (control.Controls.Count > 0)
                    {
                        foreach (Control ctrl in control.Controls)
                        {
                            Translate(ctrl);
                        }
                    }
                }
            }
        }

        public void Translate(XtraForm frm)
        {
            // The form's own title first, then its children.
            base.Translate(frm);
            if (frm.Controls.Count > 0)
            {
                foreach (Control ctrl in frm.Controls)
                {
                    Translate(ctrl);
                }
            }
        }

        /// <summary>
        /// Text and tooltip are stored together in Tag as "text;tooltip". Example: Text "Save" and
        /// ToolTip "SaveHint" give Tag "Save;SaveHint", which is split back into both keys. With no
        /// Text the Tag becomes ";SaveHint", so index 0 is empty and only the tooltip is
        /// translated. When both are empty the Tag stays null and nothing changes, so the next call
        /// tries again.
        /// </summary>
        public void Translate(BaseButton button)
        {
            if (button.Tag == null)
            {
                string textToolTip = string.Empty;
                if (!string.IsNullOrEmpty(button.Text))
                {
                    textToolTip = button.Text;
                }
                if (!string.IsNullOrEmpty(button.ToolTip))
                {
                    textToolTip = textToolTip + ";" + button.ToolTip;
                }
                if (!string.IsNullOrEmpty(textToolTip))
                {
                    button.Tag = textToolTip;
                }
            }
            // A Tag set beforehand, by an earlier call or elsewhere, is used as it stands, and the
            // current Text and ToolTip are ignored.
            if (button.Tag != null)
            {
                string text = button.Tag.ToString();
                string[] textToolTip = text.Split(';');
                if (!string.IsNullOrEmpty(textToolTip[0]))
                {
                    button.Text = GetString(textToolTip[0]); // Text
                }
                if (textToolTip.Length > 1 && !string.IsNullOrEmpty(textToolTip[1]))
                {
                    button.ToolTip = GetString(textToolTip[1]); // ToolTip
                }
            }
        }

        /// <summary>
        /// The Control dispatcher has no ribbon branch, so callers invoke this directly. Item
        /// captions follow the same remember-in-Tag rule as pages; among the repository items only
        /// MRU editors are translated.
        /// </summary>
        public void Translate(DevExpress.XtraBars.Ribbon.RibbonControl ribbon)
        {
            // Seiten
            foreach (DevExpress.XtraBars.Ribbon.RibbonPage page in ribbon.Pages)
            {
                Translate(page);
            }

            // Items
            foreach (DevExpress.XtraBars.BarItem item in ribbon.Items)
            {
                if (item.Tag == null)
                {
                    item.Tag = item.Caption;
                }
                string caption = item.Tag.ToString();
                item.Caption = GetString(caption);
            }

            foreach (DevExpress.XtraEditors.Repository.RepositoryItem item in ribbon.RepositoryItems)
            {
                if (item is RepositoryItemMRUEdit)
                {
                    Translate((RepositoryItemMRUEdit)item);
                }
            }
        }

        /// <summary>
        /// A page translated on its own gets only its page and group captions; its bar items are
        /// handled by the ribbon overload.
        /// </summary>
        public void Translate(DevExpress.XtraBars.Ribbon.RibbonPage page)
        {
            // Tag sicherstellen
            if (page.Tag == null)
            {
                page.Tag = page.Text;
            }
            // Übersetzung
            string text = page.Tag.ToString();
            page.Text = GetString(text);

            // Gruppen
            foreach (DevExpress.XtraBars.Ribbon.RibbonPageGroup group in page.Groups)
            {
                // Tag sicherstellen
                if (group.Tag == null)
                {
                    group.Tag = group.Text;
                }
                string groupCaption = group.Tag.ToString();
                group.Text = GetString(groupCaption);
            }
        }

        public void Translate(NavBarControl navbar)
        {
            foreach (NavBarGroup navbarGroup in navbar.Groups)
            {
                // Tag sicherstellen
                if (navbarGroup.Tag == null)
                {
                    navbarGroup.Tag = navbarGroup.Caption;
                }
                // Übersetzung
                string groupCaption = navbarGroup.Tag.ToString();
                navbarGroup.Caption = GetString(groupCaption);

                if (navbarGroup.GroupStyle == NavBarGroupStyle.ControlContainer)
                {
                    // ControlContainer auch übersetzen
                    NavBarGroupControlContainer navContainer = navbarGroup.ControlContainer;
                    foreach (Control ctrl in navContainer.Controls)
                    {
                        // A start control translates itself, and its caption text replaces the
                        // group caption just looked up from the Tag. If one container holds
                        // several start controls, the last one wins.
                        if (ctrl is Start.IStartControl)
                        {
                            Start.IStartControl startCtrl = (Start.IStartControl)ctrl;
                            startCtrl.Translate();
                            navbarGroup.Caption = startCtrl.GetCaptionText();
                        }
                        else
                        {
                            Translate(ctrl);
                        }
                    }
                }
            }

            foreach (NavBarItem navbarItem in navbar.Items)
            {
                // Tag sicherstellen
                if (navbarItem.Tag == null)
                {
                    navbarItem.Tag = navbarItem.Caption;
                }
                // Übersetzung
                string itemCaption = navbarItem.Tag.ToString();
                navbarItem.Caption = GetString(itemCaption);
            }
        }

        /// <summary>
        /// The Tag holds a FieldName-to-original-caption map built on the first call. A duplicate
        /// FieldName throws on Add; a column added after the first call enters the map with its
        /// caption when a later call first meets it.
        /// </summary>
        public void Translate(RepositoryItemLookUpEdit lookUp)
        {
            if (lookUp.Tag == null)
            {
                Dictionary<string, string> tagCaptions = new Dictionary<string, string>();
                foreach (LookUpColumnInfo column in lookUp.Columns)
                {
                    tagCaptions.Add(column.FieldName, column.Caption);
                }
                lookUp.Tag = tagCaptions;
            }

            // The Tag must hold the dictionary built above; any other non-null Tag value makes
            // this cast throw InvalidCastException.
            Dictionary<string, string> captions = (Dictionary<string, string>)lookUp.Tag;
            foreach (LookUpColumnInfo column in lookUp.Columns)
            {
                if (!captions.ContainsKey(column.FieldName))
                    captions.Add(column.FieldName, column.Caption);
                string oldCaption = captions[column.FieldName];
                column.Caption = GetString(oldCaption); // Übersetzung
            }
        }

        public void Translate(RepositoryItemMRUEdit mruEdit)
        {
            foreach (EditorButton button in mruEdit.Properties.Buttons)
            {
                if (button.Tag == null)
                {
                    button.Tag = button.Caption;
                }
                button.Caption = GetString(button.Tag.ToString()); // Übersetzung
            }
        }

        /// <summary>
        /// Column captions live on the editor's repository settings, so they go through the
        /// RepositoryItemLookUpEdit overload. From the dispatcher, its buttons are then handled by
        /// the LookUpEditBase overload.
        /// </summary>
        public void Translate(LookUpEdit lookUp)
        {
            Translate(lookUp.Properties);
        }

        /// <summary>
        /// Only the editor buttons are translated; each button's Tag keeps its original caption, so
        /// later calls look up that same key.
        /// </summary>
        public void Translate(LookUpEditBase lookUp)
        {
            foreach (EditorButton button in lookUp.Properties.Buttons)
            {
                if (button.Tag == null)
                {
                    button.Tag = button.Caption;
                }
                button.Caption = GetString(button.Tag.ToString()); // Übersetzung
            }
        }

        /// <summary>
        /// Descriptions are keyed by the item itself, so items sharing an ImageIndex keep their
        /// own; an item added later is missing from the stored map.
        /// </summary>
        public void Translate(ImageComboBoxEdit cbEdit)
        {
            // A fresh dictionary is filled only when Tag is null; otherwise it is replaced by the
            // stored one. An item added after the first call has no entry, so the lookup below
            // throws KeyNotFoundException.
            Dictionary<ImageComboBoxItem, string> tagDescription = new Dictionary<ImageComboBoxItem, string>();
            if (cbEdit.Tag == null)
            {
                foreach (ImageComboBoxItem item in cbEdit.Properties.Items)
                {
                    tagDescription.Add(item, item.Description);
                }
                cbEdit.Tag = tagDescription;
            }
            tagDescription = (Dictionary<ImageComboBoxItem, string>)cbEdit.Tag;

            foreach (ImageComboBoxItem item in cbEdit.Properties.Items)
            {
                item.Description = GetString(tagDescription[item]); // Übersetzung
            }
        }

        /// <summary>
        /// Only the buttons are translated here, not the entries in Properties.Items.
        /// </summary>
        public void Translate(ComboBoxEdit cbEdit)
        {
            foreach (EditorButton button in cbEdit.Properties.Buttons)
            {
                if (button.Tag == null)
                {
                    button.Tag = button.Caption;
                }
                button.Caption = GetString(button.Tag.ToString()); // Übersetzung
            }
        }

        /// <summary>
        /// The original descriptions are stored on the Properties' Tag, keyed by each item's Value.
        /// Two items with equal Values make Add throw ArgumentException, and a null Value throws
        /// ArgumentNullException. An item added after the first call makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public void Translate(RadioGroup rg)
        {
            Dictionary<object, string> tagDescription;
            if (rg.Properties.Tag == null)
            {
                tagDescription = new Dictionary<object, string>();
                foreach (RadioGroupItem item in rg.Properties.Items)
                {
                    tagDescription.Add(item.Value, item.Description);
                }
                rg.Properties.Tag = tagDescription;
            }
            tagDescription = (Dictionary<object, string>)rg.Properties.Tag;

            foreach (RadioGroupItem item in rg.Properties.Items)
            {
                item.Description = GetString(tagDescription[item.Value]); // Übersetzung
            }
        }

        /// <summary>
        /// From the dispatcher this serves ButtonEdit descendants that matched no earlier branch.
        /// </summary>
        public void Translate(ButtonEdit cbEdit)
        {
            foreach (EditorButton button in cbEdit.Properties.Buttons)
            {
                if (button.Tag == null)
                {
                    button.Tag = button.Caption;
                }
                button.Caption = GetString(button.Tag.ToString()); // Übersetzung
            }
        }

        /// <summary>
        /// The editor's Text is kept in Tag on the first call, so later calls translate the
        /// original key again; its buttons are not touched.
        /// </summary>
        public void Translate(HyperLinkEdit hlEdit)
        {
            if (hlEdit.Tag == null)
            {
                hlEdit.Tag = hlEdit.Text;
            }
            hlEdit.Text = GetString(hlEdit.Tag.ToString()); // Übersetzung
        }

        /// <summary>
        /// An applicable overload in this class is chosen over base-class ones, so the context menu
        /// strip goes to the Control dispatcher above.
        /// </summary>
        public void Translate(GridControl grid)
        {
            if (grid.ContextMenuStrip != null)
            {
                Translate(grid.ContextMenuStrip);
            }

            foreach (BaseView view in grid.Views)
            {
                // Only GridView-based views are translated. The view caption, the bands of an
                // AdvBandedGridView and each column caption each keep their original text in their
                // own Tag.
                if (view is GridView)
                {
                    GridView gridView = (GridView)view;

                    // Tag sicherstellen
                    if (gridView.Tag == null)
                    {
                        gridView.Tag = gridView.ViewCaption;
                    }
                    // Übersetzung
                    string text = gridView.Tag.ToString();
                    gridView.ViewCaption = GetString(text);

                    if (view is DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView)
                    {
                        DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advView = (DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView)gridView;
                        foreach (DevExpress.XtraGrid.Views.BandedGrid.GridBand band in advView.Bands)
                        {
                            // Tag sicherstellen
                            if (band.Tag == null)
                            {
                                band.Tag = band.Caption;
                            }
                            // Übersetzung
                            string caption = band.Tag.ToString();
                            band.Caption = GetString(caption);
                        }
                    }

                    foreach (GridColumn col in gridView.Columns)
                    {
                        // Tag sicherstellen
                        if (col.Tag == null)
                        {
                            col.Tag = col.Caption;
                        }
                        // Übersetzung
                        string caption = col.Tag.ToString();
                        col.Caption = GetString(caption);
                    }
                }
            }
        }
        /// <summary>
        /// The dispatcher has no dock panel branch, so a DockPanel passed as a Control goes to the
        /// base class instead of here. Only the panel caption is translated, not the controls it
        /// hosts.
        /// </summary>
        public void Translate(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            // Tag sicherstellen
            if (panel.Tag == null)
            {
                panel.Tag = panel.Text;
            }
            // Übersetzung
            string caption = panel.Tag.ToString();
            panel.Text = GetString(caption);
        }
        public void Translate(DevExpress.XtraBars.Docking.DockManager dockManager)
        {
            foreach (DevExpress.XtraBars.Docking.DockPanel panel in dockManager.Panels)
            {
                Translate(panel);
            }
        }

        /// <summary>
        /// Unlike the fallback branch, the user control itself is not passed to the base class;
        /// only its child controls go through the dispatcher, followed by its context menu.
        /// </summary>
        public void Translate(XtraUserControl ctrl)
        {
            foreach (Control control in ctrl.Controls)
            {
                Translate(control);
            }
            if (ctrl.ContextMenuStrip != null)
            {
                Translate(ctrl.ContextMenuStrip);
            }
        }
    }
}
