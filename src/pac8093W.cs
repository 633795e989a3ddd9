using System;
using System.Runtime.InteropServices;
using System.Text;


namespace pac8093WNet
{
    /// <summary>
    /// Class contains all of the methods and properties to use the i-8093W PCI card from a C# program.
    /// </summary>
    public class pac8093W
    {
        /// <summary>
        /// All native entry points are declared in this one private nested class, so only the
        /// public wrappers below can reach them. The DLL is loaded on the first call, and if it
        /// cannot be found, that first call throws DllNotFoundException rather than returning a
        /// status.
        /// </summary>
        private class NativeMethods
        {
             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_GetFirmwareVersion(Int32 Slot);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_GetLibVersion();

             [DllImport("pac_i8093W.dll")]
            public static extern void pac_i8093W_GetLibDate(byte[] libDate);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_Init(Int32 Slot);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_SetMode(Int32 Slot, Int32 Channel, Int16 Mode);

             /// <summary>
             /// Mode is declared as Int16 here and in SetMode. Changing it to int would mismatch
             /// the 16-bit value the native side reads or writes.
             /// </summary>
             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_GetMode(Int32 Slot, Int32 Channel, ref Int16 Mode);

             /// <summary>
             /// Each ref Int32 is marshalled as a pointer to a 32-bit integer, so the native side
             /// writes the three line levels straight into the caller's variables.
             /// </summary>
             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_GetLineStatus(Int32 Slot, Int32 Channel, ref Int32 A_Status, ref Int32 B_Status, ref Int32 C_Status);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_GetIndex(Int32 Slot, Int32 Channel, ref Int16 C_Index);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_SetXOR(Int32 Slot, Int32 Channel, Int16 XOR);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_GetXOR(Int32 Slot, Int32 Channel, ref Int16 XOR);

             /// <summary>
             /// The count comes back as a signed 32-bit value through the reference. The Int16
             /// return value is a separate status.
             /// </summary>
             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_Read32BitEncoder(Int32 Slot, Int32 Channel, ref Int32 EncoderValue);

             [DllImport("pac_i8093W.dll")]
             public static extern Int16 pac_i8093W_ResetEncoder(Int32 Slot, Int32 Channel);



        };

       

        /// <summary>
        /// This function gets the firmware version of the i-8093W module.
        /// </summary>
        /// <param name="slot">Slot number of i8093W card from which to read the firmware version number.</param>
        public static Int16 FirmwareVersion(int slot)
        {
            return NativeMethods.pac_i8093W_GetFirmwareVersion(slot);
        }
        /// <summary>
        /// This function gets the library version of the i-8093W.
        /// </summary>
        public static Int16 LibVersion()
        {

            return NativeMethods.pac_i8093W_GetLibVersion();
        }
        /// <summary>
        /// This function gets the library date.
        /// </summary>
        public static string LibDate()
        {
            // The native call writes the date text into this fixed 32-byte buffer. The array is
            // pinned only for the duration of the call, so the native side must not keep the
            // pointer.
            byte[] libDate = new byte[32];
            NativeMethods.pac_i8093W_GetLibDate(libDate);
            return AscArr2Str(libDate);
        }
        /// <summary>
        /// This function is used to select the working i-8093W card on the PCI BUS.
        /// </summary>
        /// <param name="slot">Slot number of the i-8093W card want to be initialized.</param>
        public static Int16 Init(int slot)
        {
            // The slot number is passed through unchanged, and the native status is returned
            // without being checked.
            return NativeMethods.pac_i8093W_Init(slot);
        }

        /// <summary>
        /// This function sets the working mode of the desired i-8093W encoder channel.
        /// </summary>
        /// <param name="Slot">    Slot number of i-8093W card.</param>
        /// <param name="Channel"> Channel number of i-8093W AB Phase card.</param>
        /// <param name="Mode">    = 0-Dected the 1X AB Phase encoder pulse, 
        ///                                  1-Detect the 2X AB Phase encoder pulse,
        ///                                  2-Detect the 4X AB Phase encoder pulse,
        ///                                  3-Up/down.</param>
        public static Int16 SetChannelMode(int Slot, int Channel, Int16 Mode)
        {
             return NativeMethods.pac_i8093W_SetMode(Slot, Channel, Mode);
        }

        /// <summary>
        /// The native call writes the channel's current mode into Mode through the reference, using
        /// the same codes that SetChannelMode accepts (0 to 3). The Int16 result is the call's
        /// status, not the mode.
        /// </summary>
        public static Int16 ReadChannelMode(int Slot, int Channel, ref Int16 Mode)
        {
            return NativeMethods.pac_i8093W_GetMode(Slot, Channel, ref Mode);
        }

        /// <summary>
        /// This function to read the index XOR status of i-8093W card.
        /// </summary>
        /// <param name="Slot"> Slot number of i-8093W card.</param>
        /// <param name="Channel"> Channel number of i-8093W AB Phase card.</param>
        /// <param name="XorReg">  bit0   ~ bit1 : Reference register.
        ///                        bit2   : Forward gate flag register.
        ///                        bit3   : Backward gate flag register.
        ///                        bit4   : Multiplication flag register.</param>
        public static Int16 ReadXor(int Slot, int Channel, ref Int16 XorReg)
        {
            // The native call writes the XOR register bits described above into XorReg, and the
            // status is returned separately.
            return NativeMethods.pac_i8093W_GetXOR(Slot, Channel, ref XorReg);
        }
        /// <summary>
        /// This function to set the index XOR status of i-8093W card.
        /// </summary>
        /// <param name="Slot"> Slot number of i-8093W card.</param>
        /// <param name="Channel"> Channel number of i-8093W AB Phase card.</param>
        /// <param name="XorReg">  bit0   ~ bit1 : Reference register.
        ///                        bit2   : Forward gate flag register.
        ///                        bit3   : Backward gate flag register.
        ///                        bit4   : Multiplication flag register.</param>
        public static Int16 SetXor(int Slot, int Channel, Int16 XorReg)
        {
            return NativeMethods.pac_i8093W_SetXOR(Slot, Channel, XorReg);
        }

        /// <summary>
        /// This function to read the 32 bit encoder pulse value.
        /// </summary>
        /// <param name="Slot">  Slot number of i-8093W card.</param>
        /// <param name="Channel">Channel number of i-8093W AB Phase card.</param>
        /// <param name="EncoderVal"> encoder pulse value.</param>
        public static Int16 ReadEncoder(int Slot, int Channel, ref Int32 EncoderVal)
        {
            // The count is signed 32-bit, so readings above 2147483647 arrive as negative numbers.
            return NativeMethods.pac_i8093W_Read32BitEncoder(Slot, Channel, ref EncoderVal);
        }
        /// <summary>
        /// This function to reset the 32 bit encoder pulse value.
        /// </summary>
        /// <param name="Slot"> Slot number of i-8093W card.</param>
        /// <param name="Channel">Channel number of i-8093W AB Phase card.</param>
        public static void ResetEncoder(int Slot, int Channel)
        {
           // This wrapper is void, so the native call's Int16 result is not passed on and the
           // caller gets no status for the reset.
           NativeMethods.pac_i8093W_ResetEncoder(Slot, Channel);
        }
        /// <summary>
        /// This function to read the level status of A_/B_/C_ LINE.
        /// </summary>
        /// <param name="Slot"> Slot number of i-8093W card.</param>
        /// <param name="Channel"> Channel number of i-8093W AB Phase card.</param>
        /// <param name="A_Status">  level status of A_ LINE.
        ///                          = 0: low.
        ///                          = 1: high.</param>
        /// <param name="B_Status">  level status of B_ LINE.
        ///                          = 0: low.
        ///                          = 1: high.</param>
        /// <param name="C_Status">  level status of C_ LINE.
        ///                          = 0: low.
        ///                          = 1: high.</param>

        public static Int16 ReadLineStatus(int Slot, int Channel, ref Int32 A_Status, ref Int32 B_Status, ref Int32 C_Status)
        {
            return NativeMethods.pac_i8093W_GetLineStatus(Slot, Channel, ref A_Status, ref B_Status, ref C_Status);
        }

        /// <summary>
        /// This function to read the index status of the desired channel.
        /// </summary>
        /// <param name="Slot"> Slot number of i-8093W card.</param>
        /// <param name="Channel"> Channel number of i-8093W AB Phase card.</param>
        /// <param name="C_Status">  level status of C_ LINE.
        ///                          = 0: High.
        ///                          = 1: Low.</param>
        public static void ReadIndex(int Slot, int Channel, ref Int16 C_Status)
        {
            // This wrapper is void, so only C_Status reaches the caller and the native call's
            // Int16 result is not passed on.
            NativeMethods.pac_i8093W_GetIndex(Slot, Channel, ref C_Status);
        }
       



  
        /// <summary>
        /// This function takes an asc array of bytes and returns an string
        /// </summary>
        /// <param name="b">Bytes to convert to string</param>
        static private string AscArr2Str(byte[] b)
        {
            // Each ASCII byte becomes two UTF-16 bytes before decoding. Unused zero bytes in the
            // buffer are not trimmed and come back as '\0' characters, so the string can carry
            // trailing nulls.
            return System.Text.UnicodeEncoding.Unicode.GetString(System.Text.Encoding.Convert(System.Text.Encoding.ASCII, System.Text.Encoding.Unicode, b));
        }


        /// <summary>
        /// This function takes an array of bytes and returns a string
        /// </summary>
        /// <param name="buffer">Bytes to convert to string</param>
        static public string Arr2Str(Byte[] buffer)
        {
            // The buffer is decoded as little-endian UTF-16, two bytes per character, so a 32-byte
            // buffer yields 16 characters. With an odd length, the last lone byte cannot form a
            // character and is decoded as a replacement character.
            return new System.Text.UnicodeEncoding().GetString(buffer, 0, buffer.Length);
        }

       
    };
}
