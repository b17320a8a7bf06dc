/*
 * Holds integer file-type codes as compile-time constants, read through the class name. The empty
 * constructor adds no state.
 */
namespace Configs 
{
    class Def
    {
        #region Variables
        public const int FILETYPE_JOB = 0x00000003;
        public const int FILETYPE_NEWINKKEYS = 0x00000002;
        public const int FILETYPE_CURRENTKEYS = 0x00000001;
        public const int FILETYPE_SYNCHRONIZE = 100;
        #endregion
        #region Constructor
        public Def()
        {
        }
        #endregion
    }
}
