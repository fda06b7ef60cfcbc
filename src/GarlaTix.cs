/*
 * Provides a combo box that fakes a disabled, read-only or masked state while the real control
 * stays enabled, so it can keep custom colors instead of the system's grayed look. The new Enabled
 * property saves the original colors, drop-down style and tab stop the first time it is set. It
 * then either swaps in the disabled colors, Simple style, an empty context menu and no tab stop,
 * or restores the saved values. The key, key-press and mouse-wheel overrides check the same flag
 * to block edits and selection changes. CbTipoTexto picks a mode and drives Enabled through
 * AplicarLecturaVisible.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GarlaTix
{
    /// <summary>
    /// Implemented by controls that draw their own disabled state and expose the colors used for
    /// it.
    /// </summary>
    public interface IDisabled
    {
        Color BackColorDisabled { get; set; }
        Color ForeColorDisabled { get; set; }
    }

    public class ComboBoxEx : ComboBox, IDisabled
    {
        /// <summary>
        /// Logical enabled state returned by Enabled; base.Enabled is kept true regardless, so the
        /// overrides check this flag instead.
        /// </summary>
        bool mblnEnabled;
        Color mclrBackColorDisabled;
        Color mclrForeColorDisabled;
        /// <summary>
        /// Assigned as the context menu while disabled, replacing the default menu with one that
        /// has no items.
        /// </summary>
        ContextMenu mmnuEmpty;
        //--------------------------------------------
        //  BUSCAR POSICION
        //--------------------------------------------
        private int _CbBuscarPosicion;

        #region "BUSCARPOSICION"
        public int CbBuscarPosicion
        {
            get { return _CbBuscarPosicion; }
            set { _CbBuscarPosicion = value; }
        }
        #endregion

        //--------------------------------------------
        //  BUSCAR ENTIDAD
        //--------------------------------------------
        private string _CbBuscarEntidad;

        #region "BUSCARENTIDAD"
        public string CbBuscarEntidad
        {
            get { return _CbBuscarEntidad; }
            set { _CbBuscarEntidad = value; }
        }
        #endregion

        //---------------------------------------------
        //  CAMBIAR ESTILO DE TEXTBOX
        //---------------------------------------------

        public enum TipTexto
        {
            CbSoloLectura = 0,
            CbVisible = 1,
            CbNormal = 2
        }

        private TipTexto _CbTipoTexto;

        public TipTexto CbTipoTexto
        {
            get { return _CbTipoTexto; }
            set
            {
                // The value is stored before AplicarLecturaVisible runs, because that method
                // switches on the property.
                _CbTipoTexto = value;
                AplicarLecturaVisible();
            }
        }

        //---------------------------------------------
        //  CAMBIAR APARIENCIA
        //---------------------------------------------

        public Color BackColorDisabled
        {
            // Read only by the Enabled setter when switching to disabled, so a new value shows
            // only after Enabled is next set to false.
            get { return mclrBackColorDisabled; }
            set { mclrBackColorDisabled = value; }
        }

        public Color ForeColorDisabled
        {
            get { return mclrForeColorDisabled; }
            set { mclrForeColorDisabled = value; }
        }

        //--------------------------------------------

        private static ArrayList mlstInstancias = new ArrayList();

        public ComboBoxEx()
        {

            GotFocus += ComboBoxEx_GotFocus;
            LostFocus += ComboBoxEx_LostFocus;
            Enter += ComboBoxEx_Enter;
            // The list holds weak references, so it does not keep a control alive, and the
            // references to collected controls are dropped before each new one is added.
            for (int i = mlstInstancias.Count - 1; i >= 0; i--)
                if (!((WeakReference)mlstInstancias[i]).IsAlive)
                    mlstInstancias.RemoveAt(i);
            mlstInstancias.Add(new WeakReference(this));

            mblnEnabled = true;
            mclrBackColorDisabled = Color.FromArgb(223, 228, 244);
            mclrForeColorDisabled = Color.Red;
            mmnuEmpty = new ContextMenu();
            // Setting the field and then the property makes AplicarLecturaVisible run once. That
            // call makes the first Enabled assignment, which captures the original appearance:
            // white back color, black fore color and the default drop-down style.
            _CbTipoTexto = TipTexto.CbNormal;
            this.Font = new Font("Tahoma", 8.0f, FontStyle.Bold, GraphicsUnit.Point);
            FlatStyle = FlatStyle.Flat;
            CbTipoTexto = TipTexto.CbNormal;

        }

        /// <summary>
        /// Saved on the first Enabled assignment along with the colors and style, and restored when
        /// the control is re-enabled.
        /// </summary>
        private bool mblnTabStopOriginal;
        /// <summary>
        /// Guards against re-entry: while a change is being applied, a nested assignment to Enabled
        /// returns without changing anything.
        /// </summary>
        private bool mblnChanging;

        public new bool Enabled
        {
            get { return mblnEnabled; }
            set
            {

                // An empty saved back color means nothing has been captured yet, so the originals
                // are taken only once; this runs before the re-entry check.
                if (mclrBackColorOriginal.IsEmpty)
                {
                    mclrBackColorOriginal = base.BackColor;
                    mclrForeColorOriginal = base.ForeColor;
                    mstyDropDownStyleOriginal = base.DropDownStyle;
                    mblnTabStopOriginal = TabStop;
                }
                if (mblnChanging)
                    return;
                mblnChanging = true;
                mblnEnabled = value;
                // The real control stays enabled so the colors set below are drawn rather than the
                // system's disabled appearance.
                base.Enabled = true;
                if (mblnEnabled)
                {
                    base.BackColor = mclrBackColorOriginal;
                    base.ForeColor = mclrForeColorOriginal;
                    base.DropDownStyle = mstyDropDownStyleOriginal;
                    base.ContextMenu = null;
                    TabStop = mblnTabStopOriginal;
                }
                else
                {
                    base.BackColor = BackColorDisabled;
                    base.ForeColor = ForeColorDisabled;
                    // Simple style removes the drop-down button, and fixing the height at 21 keeps
                    // only the edit line visible rather than the list area.
                    base.DropDownStyle = ComboBoxStyle.Simple;
                    Height = 21;
                    base.ContextMenu = mmnuEmpty;
                    TabStop = false;
                }
                Invalidate();
                mblnChanging = false;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // When disabled, Up, Down, Page Up, Page Down, Home, End and Delete are swallowed so the
            // selection cannot change or be cleared. Other keys still pass here, and OnKeyPress
            // blocks typed characters.
            if (!mblnEnabled && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.KeyCode == Keys.Delete))
                e.Handled = true;
            else
                base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // When disabled, the wheel is swallowed too, so it cannot change the selection.
            if (!mblnEnabled)
            {
                // Handled can be set only when the arguments are HandledMouseEventArgs; in every
                // disabled case the base handler is skipped.
                if (e is HandledMouseEventArgs hme)
                    hme.Handled = true;
            }
            else
                base.OnMouseWheel(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // While disabled, every typed character is discarded, in addition to the navigation
            // keys blocked in OnKeyDown.
            if(!mblnEnabled)
                e.Handled = true;
            else
                base.OnKeyPress(e);
        }

        /// <summary>
        /// Captured on the first Enabled assignment; the enabled branch of the setter restores
        /// these values.
        /// </summary>
        Color mclrBackColorOriginal;
        Color mclrForeColorOriginal;
        ComboBoxStyle mstyDropDownStyleOriginal;

        /// <summary>
        /// this.Enabled here is the logical flag, so the highlight appears only outside the
        /// simulated disabled state; GotFocus applies the same tint.
        /// </summary>
        private void ComboBoxEx_Enter(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.BackColor = Color.FromArgb(255, 246, 216);
            }
        }

        private void ComboBoxEx_GotFocus(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.BackColor = Color.FromArgb(255, 246, 216);
            }
        }

        /// <summary>
        /// Resets to white rather than to the saved original color.
        /// </summary>
        private void ComboBoxEx_LostFocus(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Each branch sets colors and then Enabled. The disabled branch of Enabled overrides them
        /// with BackColorDisabled and ForeColorDisabled, so those two properties decide the final
        /// disabled look.
        /// </summary>
        private void AplicarLecturaVisible()
        {
            switch (this.CbTipoTexto)
            {
            case TipTexto.CbNormal:
                this.ForeColor = Color.Black;
                this.BackColor = Color.White;
                this.Enabled = true;
                break;
            case TipTexto.CbSoloLectura:
                this.ForeColor = Color.Red;
                this.BackColor = Color.FromArgb(223, 228, 244);
                this.Enabled = false;
                break;
            case TipTexto.CbVisible:
                // Masking replaces the text with one asterisk per character, so "abc" becomes
                // "***", and then disables the control; with empty text this mode leaves
                // everything as it was.
                if (Text != "")
                {
                    this.Text = new string('*', Strings.Len(Text));
                    this.ForeColor = Color.Red;
                    this.BackColor = Color.FromArgb(223, 228, 244);
                    this.Enabled = false;
                }
                break;
            }
        }


    }

}
