/*
 * Win32 virtual-key codes for the left and right mouse buttons, as integer constants.
 */
namespace CCWin.Win32.Const
{
    public static class VK
    {
        public const int VK_LBUTTON = 0x01;
        public const int VK_RBUTTON = 0x02;
    }
}
