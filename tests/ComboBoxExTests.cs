/*
 * xUnit tests for ComboBoxEx's emulated disabled state, its focus highlight, its text modes and
 * the example form's wiring. Setting Enabled to false makes the control report false while the
 * underlying ComboBox stays enabled. In that state it shows the disabled colours, switches to the
 * Simple style, swaps in an empty context menu and leaves the tab order. Enabling puts back fixed
 * defaults rather than whatever was set before. A subclass calls the protected key, wheel and
 * focus handlers directly, so no window or message loop is needed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarlaTix.Tests
{
    public class ComboBoxExTests
    {
        // Reaches the protected key and focus handlers as the form's message loop would.
        class ComboBoxPrueba : ComboBoxEx
        {
            /// <summary>
            /// Returns Handled so a test can see whether the control swallowed the key rather than
            /// letting it through.
            /// </summary>
            public bool Tecla(Keys k) { KeyEventArgs e = new KeyEventArgs(k); OnKeyDown(e); return e.Handled; }
            public bool Caracter(char c) { KeyPressEventArgs e = new KeyPressEventArgs(c); OnKeyPress(e); return e.Handled; }
            public void Entrar() { OnEnter(EventArgs.Empty); }
            public void TomarFoco() { OnGotFocus(EventArgs.Empty); }
            public void PerderFoco() { OnLostFocus(EventArgs.Empty); }
            /// <summary>
            /// HandledMouseEventArgs is used because plain MouseEventArgs has no Handled flag. A
            /// delta of -120 is one wheel notch down.
            /// </summary>
            public bool Rueda(int delta) { HandledMouseEventArgs e = new HandledMouseEventArgs(MouseButtons.None, 0, 0, 0, delta); OnMouseWheel(e); return e.Handled; }
        }

        static readonly Color Deshabilitado = Color.FromArgb(223, 228, 244);
        static readonly Color Resaltado = Color.FromArgb(255, 246, 216);

        /// <summary>
        /// Compares through ToArgb because Color equality also compares names, so Color.White would
        /// not equal an unnamed colour with the same ARGB value.
        /// </summary>
        static void Colores(Color clrFondo, Color clrTexto, ComboBox cb)
        {
            Assert.Equal(clrFondo.ToArgb(), cb.BackColor.ToArgb());
            Assert.Equal(clrTexto.ToArgb(), cb.ForeColor.ToArgb());
        }

        [Fact]
        public void NewControlHasTheDefaultLook()
        {
            ComboBoxEx cb = new ComboBoxEx();
            Assert.True(cb.Enabled);
            Assert.Equal(FlatStyle.Flat, cb.FlatStyle);
            Assert.Equal(8f, cb.Font.SizeInPoints);
            Assert.True(cb.Font.Bold);
            Colores(Color.White, Color.Black, cb);
            Assert.Equal(ComboBoxEx.TipTexto.CbNormal, cb.CbTipoTexto);
        }

        [Fact]
        public void DisablingIsEmulatedAndEnablingRestores()
        {
            ComboBoxEx cb = new ComboBoxEx();
            ContextMenu mnuPropio = new ContextMenu();
            cb.ContextMenu = mnuPropio;
            cb.Enabled = false;
            Assert.False(cb.Enabled);
            // Reading Enabled through the base type shows that disabling is only emulated and the
            // real ComboBox stays enabled.
            Assert.True(((ComboBox)cb).Enabled);
            Colores(Deshabilitado, Color.Red, cb);
            Assert.Equal(ComboBoxStyle.Simple, cb.DropDownStyle);
            Assert.Equal(21, cb.Height);
            // The control's own menu is replaced by a new, empty one, so right-clicking offers
            // nothing while disabled.
            Assert.NotSame(mnuPropio, cb.ContextMenu);
            Assert.Empty(cb.ContextMenu.MenuItems);
            Assert.False(cb.TabStop);

            cb.Enabled = true;
            Assert.True(cb.Enabled);
            Colores(Color.White, Color.Black, cb);
            Assert.Equal(ComboBoxStyle.DropDown, cb.DropDownStyle);
            // Enabling sets ContextMenu to null rather than handing back mnuPropio.
            Assert.Null(cb.ContextMenu);
            Assert.True(cb.TabStop);
        }

        /// <summary>
        /// Values set before the first disable are not restored. Enabling yields white on black,
        /// DropDown and TabStop true, not green, blue, DropDownList and false.
        /// </summary>
        [Fact]
        public void EnablingRestoresWhatTheFirstCallCapturedNotLaterChanges()
        {
            ComboBoxEx cb = new ComboBoxEx();
            cb.BackColor = Color.Green;
            cb.ForeColor = Color.Blue;
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.TabStop = false;
            cb.Enabled = false;
            cb.Enabled = true;
            Colores(Color.White, Color.Black, cb);
            Assert.Equal(ComboBoxStyle.DropDown, cb.DropDownStyle);
            Assert.True(cb.TabStop);
        }

        [Fact]
        public void DisabledColoursSetThroughIDisabledAreShown()
        {
            ComboBoxEx cb = new ComboBoxEx();
            // The disabled colours are set through the interface, not through members on
            // ComboBoxEx.
            IDisabled iDis = cb;
            iDis.BackColorDisabled = Color.Yellow;
            iDis.ForeColorDisabled = Color.Blue;
            cb.Enabled = false;
            Colores(Color.Yellow, Color.Blue, cb);
        }

        [Fact]
        public void SelectionKeysWheelAndTypingAreBlockedOnlyWhileDisabled()
        {
            ComboBoxPrueba cb = new ComboBoxPrueba();
            cb.Enabled = false;
            Assert.True(cb.Tecla(Keys.Up));
            Assert.True(cb.Tecla(Keys.Down));
            Assert.True(cb.Tecla(Keys.Delete));
            Assert.True(cb.Caracter('a'));
            // Tab is not handled, so focus can still leave the disabled control.
            Assert.False(cb.Tecla(Keys.Tab));
            // Items are added and index 1 is selected so that every paging key and the wheel would
            // have somewhere to move to. Index 1 must still be selected afterwards.
            cb.Items.AddRange(new object[] { "Uno", "Dos", "Tres" });
            cb.SelectedIndex = 1;
            foreach (Keys k in new[] { Keys.PageUp, Keys.PageDown, Keys.Home, Keys.End })
                Assert.True(cb.Tecla(k));
            Assert.True(cb.Rueda(-120));
            Assert.Equal(1, cb.SelectedIndex);
            cb.Enabled = true;
            Assert.False(cb.Tecla(Keys.Delete));
            Assert.False(cb.Caracter('a'));
        }

        [Fact]
        public void TextModesSetColoursStateAndMask()
        {
            ComboBoxEx cb = new ComboBoxEx();
            // CbVisible on an empty text changes nothing.
            cb.CbTipoTexto = ComboBoxEx.TipTexto.CbVisible;
            Assert.True(cb.Enabled);
            Colores(Color.White, Color.Black, cb);

            cb.CbTipoTexto = ComboBoxEx.TipTexto.CbSoloLectura;
            Assert.False(cb.Enabled);
            Colores(Deshabilitado, Color.Red, cb);

            cb.CbTipoTexto = ComboBoxEx.TipTexto.CbNormal;
            Assert.True(cb.Enabled);
            Colores(Color.White, Color.Black, cb);

            cb.Text = "abc";
            // Three characters become three asterisks, and the mode also applies the read-only
            // look.
            cb.CbTipoTexto = ComboBoxEx.TipTexto.CbVisible;
            Assert.Equal("***", cb.Text);
            Assert.False(cb.Enabled);
            Colores(Deshabilitado, Color.Red, cb);
        }

        [Fact]
        public void FocusHighlightsOnlyWhileEnabled()
        {
            ComboBoxPrueba cb = new ComboBoxPrueba();
            cb.Entrar();
            Colores(Resaltado, Color.Black, cb);
            cb.PerderFoco();
            Colores(Color.White, Color.Black, cb);
            cb.TomarFoco();
            Colores(Resaltado, Color.Black, cb);

            // While disabled, Enter and GotFocus do not apply the highlight, and LostFocus does
            // not bring back white.
            cb.Enabled = false;
            cb.Entrar();
            cb.TomarFoco();
            Colores(Deshabilitado, Color.Red, cb);
            cb.PerderFoco();
            Colores(Deshabilitado, Color.Red, cb);
        }

        [Fact]
        public void ExampleFormSwitchesEnabledAndTextMode()
        {
            Form frm = GarlaTix.Example.Program.CrearFormulario();
            ComboBoxEx cbEx = frm.Controls.OfType<ComboBoxEx>().Single();
            CheckBox chk = frm.Controls.OfType<CheckBox>().Single();
            // ComboBoxEx is itself a ComboBox, so it is excluded to find the mode picker.
            ComboBox cboTipo = frm.Controls.OfType<ComboBox>().Single(c => !(c is ComboBoxEx));
            chk.Checked = false;
            Assert.False(cbEx.Enabled);
            chk.Checked = true;
            cbEx.Text = "abc";
            // Setting SelectedItem raises SelectedIndexChanged. That handler applies CbVisible and
            // then copies cbEx.Enabled, now false, into the check box.
            cboTipo.SelectedItem = ComboBoxEx.TipTexto.CbVisible;
            Assert.Equal("***", cbEx.Text);
            Assert.False(chk.Checked);
        }
    }
}
