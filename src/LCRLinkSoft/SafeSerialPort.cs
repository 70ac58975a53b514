/*
 * Extends SerialPort so that disposing a port opened through this class, but no longer open,
 * closes the saved BaseStream directly and ignores UnauthorizedAccessException. Any exception from
 * the base dispose is shown as a warning instead of propagating.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;
 
namespace LCRLinkSoft
{
    // シリアルポートクラス(ユーザがオープンしたポートをClose時例外発生させない)
    public class SafeSerialPort : SerialPort
    {
        private bool userOpen;
        private Stream SafeBaseStream;
 
        /// <summary>
        /// This Open hides SerialPort.Open rather than overriding it, so it runs only through a
        /// SafeSerialPort reference. Otherwise userOpen stays false.
        /// </summary>
        public void Open()
        {
            base.Open();
            userOpen = true;
            SafeBaseStream = BaseStream;
        }
 
        protected override void Dispose(bool disposing)
        {
            if (userOpen && !IsOpen)
            {
                try
                {
                    userOpen = false;
                    if (disposing)
                    {
                        SafeBaseStream.Close();
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // User open only
                }
            }

            try
            {
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, APP.NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
