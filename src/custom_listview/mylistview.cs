/*
 * Subclasses ListView to paint with double buffering and receive notify messages, dropping one
 * message code before base notify handling.
 */
using System.Windows.Forms;

namespace custom_listview
{
    public class mylistview : ListView
    {

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// Enables double buffering and notify messages.
        /// </summary>
        public mylistview()
        {
            // Set true only after both SetStyle calls return, so the finally block can detect a
            // throw.
            bool success = false;
            try
            {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                              ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.EnableNotifyMessage, true);
                success = true;
            }
            finally
            {
                // A throw leaves the control half built, so it is disposed before the exception
                // propagates.
                if (!success)
                    this.Dispose(true);
            }

        }
        #endregion

        #region Event handlers
        protected override void OnNotifyMessage(Message m)
        {
            // Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14)
            {
                // Every other message still reaches the base handler.
                base.OnNotifyMessage(m);
            }


        }
        #endregion


    }
}
