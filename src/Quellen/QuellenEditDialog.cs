/*
 * Modal dialog for creating or editing a row of the que table through meldavelDataWindow. Edit and
 * New each build the dialog, load or insert a row, show it and dispose it, and BindDataFields
 * fills defaults for new rows before binding the text boxes and the status combo box to the row's
 * columns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using TaldaVo.Data;

namespace Alredor.Common.Quellen
{
    public partial class QuellenEditDialog : meldavelDataWindow
    {
        public QuellenEditDialog()
        {
            this.InitializeComponent();
            _cbValid.Create();

            // The number comes from GetNewQueNummer and is not typed in by the user.
            _tbNummer.ReadOnly = true;

            Command = new meldavelCommandBuilder(AlredorApp.DbConnection, "que");
            Command.SelectText = @"SELECT que_id,que_name,que_name_en,que_status,que_nummer,que_meldavel FROM que %WHERE%";
        }

        protected override void BindDataFields(EditModes editMode)
        {
            switch (editMode)
            {
                case EditModes.Edit:
                    this.Text = "Quellenangabe bearbeiten";
                    break;
                case EditModes.Insert:
                    this.Text = "Neue Quellenangabe erstellen";
                    // New rows get a fresh Guid, the current IsMeldavelVersion flag, status "G"
                    // and the next number before the controls are bound.
                    this["que_id"] = Guid.NewGuid();
                    this["que_meldavel"] = AlredorApp.IsMeldavelVersion;
                    this["que_status"] = "G";
                    this["que_nummer"] = GetNewQueNummer();
                    break;                 
            }

            _tbNameDe.DataBindings.Add("Text", DataTable, "que_name");
            _tbNameEn.DataBindings.Add("Text", DataTable, "que_name_en");
            _tbNummer.DataBindings.Add("Text", DataTable, "que_nummer");
            _cbValid.DataBindings.Add("SelectedValue", DataTable, "que_status");

            base.BindDataFields(editMode);
        }

        private void _pbCancel_Click(object sender, EventArgs e)
        {
            this.Cancel();
        }

        private void _pbOk_Click(object sender, EventArgs e)
        {
            // A failed Save keeps the dialog open; only a successful one sets OK, which closes the
            // modal dialog.
            if (this.Save())
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns the dialog result after disposing the dialog.
        /// </summary>
        public static DialogResult Edit(String queId)
        {
            QuellenEditDialog dlg = new QuellenEditDialog();
            dlg.LoadData(queId);
            DialogResult result = dlg.ShowDialog();
            dlg.Dispose();
            return result;
        }

        /// <summary>
        /// Returns the new row's que_id as a string on OK, and null on any other result.
        /// </summary>
        public static string New()
        {
            QuellenEditDialog dlg = new QuellenEditDialog();
            dlg.Insert();

            string id = null;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                id = dlg["que_id"].ToString();
            }
            dlg.Dispose();
            return id;
        }

        /// <summary>
        /// Next number is highest plus one, e.g. 41 gives 42. An empty table makes MAX return a
        /// null value, and the first number is then 1.
        /// </summary>
        public static int GetNewQueNummer()
        {
            object maxNummer = meldavelDataTable.ExecuteScalar("SELECT MAX(que_nummer) FROM que");
            if (meldavelValue.IsEmtpy(maxNummer))
                return 1;
            return int.Parse(maxNummer.ToString()) + 1;
        }
    }
}
