using System;
using System.Windows.Forms;

namespace ProComm
{
    /// <summary>
    /// Frames, codes and helpers shared by the main window, the settings and the remote commands.
    /// </summary>
    static class Common
    {
        /// <summary>
        /// ESP3 common command CO_RD_IDBASE (08) asking the gateway for its base ID.
        /// </summary>
        public static readonly byte[] GET_BASE_ID = new byte[] { 0x55, 0x00, 0x01, 0x00, 0x05, 0x70, 0x08, 0x38 };

        /// <summary>
        /// Whole data of the RESPONSE a supported gateway gives to GET_BASE_ID: return code 00,
        /// then the base ID FF A0 00 00.
        /// </summary>
        public static readonly byte[] DFLT_BASE_ID = new byte[] { 0x00, 0xFF, 0xA0, 0x00, 0x00 };

        public static readonly byte[] DefaultUnlockCode = new byte[] { 0x12, 0x34, 0x56, 0x78 };

        /// <summary>
        /// Entries of the add device box; the order gives the indexes AddDeviceBox_SelectedIndexChanged
        /// switches on.
        /// </summary>
        public static readonly string[] EnOceanAddDeviceList = new string[] { "Add by learn", "Add by ID" };

        public static byte[] ConcatArrays(params byte[][] arrays)
        {
            int length = 0;
            foreach (byte[] array in arrays)
                length += array.Length;

            byte[] result = new byte[length];
            int offset = 0;
            foreach (byte[] array in arrays)
            {
                Array.Copy(array, 0, result, offset, array.Length);
                offset += array.Length;
            }
            return result;
        }

        /// <summary>
        /// Key filter for hex text boxes: digits, A to F and the editing keys pass.
        /// </summary>
        public static void CheckHexInput(object sender, KeyEventArgs e)
        {
            bool hexLetter = e.KeyCode >= Keys.A && e.KeyCode <= Keys.F && !e.Control && !e.Alt;
            if (!hexLetter && !IsDigitOrEditingKey(e))
                e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Key filter for decimal text boxes: digits, a minus sign and the editing keys pass.
        /// </summary>
        public static void CheckDecInput(object sender, KeyEventArgs e)
        {
            bool minus = e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract;
            if (!minus && !IsDigitOrEditingKey(e))
                e.SuppressKeyPress = true;
        }

        private static bool IsDigitOrEditingKey(KeyEventArgs e)
        {
            bool digit = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Shift) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
            return digit || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right ||
                   e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.KeyCode == Keys.Tab || e.Control;
        }
    }
}
