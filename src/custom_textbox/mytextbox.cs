using System.Windows.Forms;

namespace custom_textbox
{
    public class mytextbox : TextBox
    {
        /// <summary>
        /// Setting it to true gives the box the focus, so that the user can correct its text.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.Focused;
            }
            set
            {
                if (value)
                {
                    this.Focus();
                }
            }
        }
    }
}
