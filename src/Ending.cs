using System;
using System.Windows.Forms;

namespace Damage
{
    /// <summary>
    /// Shown after a game whose high score was saved. It runs on a thread that is not STA, so it
    /// holds only plain controls (no WebBrowser or other ActiveX control).
    /// </summary>
    public partial class Ending : Form
    {
        public Ending()
        {
            this.InitializeComponent();
        }

        private void close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
