// Example program: a form hosting one ComboBoxEx, a check box wired to its Enabled and a pick
// of its text mode (CbTipoTexto), so that the control's looks can be seen on a screen.
using System;
using System.Windows.Forms;

namespace GarlaTix.Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(CrearFormulario());
        }

        public static Form CrearFormulario()
        {
            Form frmEjemplo = new Form { Text = "GarlaTix - ComboBoxEx", Width = 320, Height = 170 };
            ComboBoxEx cboEx = new ComboBoxEx { Left = 12, Top = 12, Width = 200 };
            cboEx.Items.AddRange(new object[] { "Uno", "Dos", "Tres" });
            CheckBox chkEnabled = new CheckBox { Text = "Enabled", Checked = true, Left = 12, Top = 48 };
            chkEnabled.CheckedChanged += (s, e) => cboEx.Enabled = chkEnabled.Checked;
            ComboBox cboTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 12, Top = 80, Width = 200 };
            cboTipo.Items.AddRange(new object[] { ComboBoxEx.TipTexto.CbNormal, ComboBoxEx.TipTexto.CbSoloLectura, ComboBoxEx.TipTexto.CbVisible });
            cboTipo.SelectedItem = cboEx.CbTipoTexto;
            cboTipo.SelectedIndexChanged += (s, e) =>
            {
                cboEx.CbTipoTexto = (ComboBoxEx.TipTexto)cboTipo.SelectedItem;
                chkEnabled.Checked = cboEx.Enabled;
            };
            frmEjemplo.Controls.AddRange(new Control[] { cboEx, chkEnabled, cboTipo });
            return frmEjemplo;
        }
    }
}
