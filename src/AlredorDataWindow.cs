/*
 * Puts the data-bound editors of a data window into or out of a read-only state. Setting ReadOnly
 * walks the window's top-level controls through SetReadOnlyIfBound, which descends until it meets
 * a control with data bindings and then hands that whole subtree to SetReadOnly. SetReadOnly uses
 * type descriptors and reflection to set a ReadOnly flag, either on a control's Properties object
 * or on the control itself, toggles Enabled when no flag was set through Properties, and disables
 * the buttons of button editors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alredor.Common
{
    public class AlredorDataWindow : TaldaVo.Data.meldavelDataWindow
    {
        private System.ComponentModel.IContainer components;

        //eigenschaften


        private bool _readOnly = false;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "AlredorDataWindow";
        }
        #endregion

        #region Konstruktoren
        public AlredorDataWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// The getter only returns the stored flag, so controls added after the last set keep their
        /// old state until the property is set again.
        /// </summary>
        protected virtual bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                foreach (Control ctrl in this.Controls)
                {
                    SetReadOnlyIfBound(ctrl, value);
                }
            }
        }

        #endregion

        #region private und protected Methoden
        /// <summary>
        /// Recursive: the flag is applied to this control and then to every child, whether or not
        /// the child is bound.
        /// </summary>
        public void SetReadOnly(Control ctrl, bool readOnly)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(ctrl);

            bool readOnlyPropertySet = false;
            for (int i = 0; i < pdc.Count; i++)
            {

                // The loop stops at the first property named Properties or ReadOnly in descriptor
                // order, so a control that has both is handled through whichever comes first.
                if (String.Equals(pdc[i].Name, "Properties", StringComparison.OrdinalIgnoreCase))
                {
                    object valueProperties = pdc[i].GetValue(ctrl);

                    // With a null Properties object nothing is flagged, so the control falls
                    // through to the Enabled toggle below.
                    if (valueProperties == null)
                        break;

                    System.Reflection.PropertyInfo prop =
                            valueProperties.GetType().GetProperty("ReadOnly");
                    if (prop != null)
                    {
                        prop.SetValue(valueProperties, readOnly, null);
                        readOnlyPropertySet = true;
                    }
                    // Button editors also get each editor button disabled, because the ReadOnly
                    // flag alone leaves those buttons clickable.
                    if (valueProperties is DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)
                    {
                        DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnedit = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)valueProperties;
                        foreach (DevExpress.XtraEditors.Controls.EditorButton btn in btnedit.Buttons)
                        {
                            SetButtonReadOnly(btn, readOnly);
                        }
                    }

                    break;
                }
                else if (String.Equals(pdc[i].Name, "ReadOnly", StringComparison.OrdinalIgnoreCase))
                {
                    // A direct ReadOnly property does not set readOnlyPropertySet, so the control is
                    // also disabled.
                    pdc[i].SetValue(ctrl, readOnly);
                    break;
                }
            }

            // For example, Properties without a ReadOnly member, or a control with no matching
            // property at all, ends with Enabled = false when readOnly is true.
            if (!readOnlyPropertySet)
            {
                ctrl.Enabled = !readOnly;
            }

            foreach (Control child in ctrl.Controls)
            {
                SetReadOnly(child, readOnly);
            }
        }

        /// <summary>
        /// Bound controls are handed to SetReadOnly together with their subtree; unbound ones are
        /// only searched further for bound descendants.
        /// </summary>
        private void SetReadOnlyIfBound(Control ctrl, bool readOnly)
        {

            if (ctrl.DataBindings.Count > 0)
            {
                SetReadOnly(ctrl, readOnly);
                // The return keeps children of a bound control from a second pass, since
                // SetReadOnly already recursed into them.
                return;
            }

            foreach (Control child in ctrl.Controls)
            {
                SetReadOnlyIfBound(child, readOnly);
            }
        }

        void SetButtonReadOnly(DevExpress.XtraEditors.Controls.EditorButton btn, bool readOnly)
        {
            btn.Enabled = !readOnly;
        }
        #endregion
    }
}
