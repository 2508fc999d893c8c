namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// Hands out the BIOS functions for the way the machine reaches its BIOS
    /// </summary>
    public class Utility_Int15_Lib
    {
        /// <summary>
        /// WMI: the service's INT15Ctrl reaches the BIOS through WMI, and the eAP asks the BIOS
        /// driver only for the OBR state. Local: the eAP calls the BIOS driver for everything.
        /// </summary>
        public enum CallFrom
        {
            WMI,
            Local
        }

        public Int15Interface GetInt15Funcs(CallFrom from)
        {
            return new Int15Funcs();
        }
    }
}
