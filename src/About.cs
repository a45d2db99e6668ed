using System;
using System.Windows.Forms;

namespace SpeechAnalyzer
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
        }

        private void btt_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Form1 keeps one instance and shows it on every click, so closing only hides it.
        /// </summary>
        private void About_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
