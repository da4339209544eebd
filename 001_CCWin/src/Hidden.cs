// 隐藏的字符串表与初始化钩子:字符串表不含数据,每个编号都得到空字符串;钩子不做任何事。

namespace Localization
{
    internal static class ResourceLookup
    {
        internal static object GetString(int id)
        {
            return string.Empty;
        }
    }
}

namespace Localization
{
    internal static class MessageBoxButtonTexts
    {
        internal static object Cancel { get { return string.Empty; } }
        internal static object Ignore { get { return string.Empty; } }
        internal static object No { get { return string.Empty; } }
        internal static object Ok { get { return string.Empty; } }
        internal static object Retry { get { return string.Empty; } }
        internal static object Yes { get { return string.Empty; } }
        internal static object Abort { get { return string.Empty; } }
    }
}

namespace Bootstrap
{
    internal static class StartupHelper
    {
        internal static void Initialize() { }
        internal static void InitializeDesigner() { }
    }
}

namespace StartupHelper
{
    internal static class StartupHelper
    {
        internal static void Initialize() { }
        internal static void InitializeDesigner() { }
    }
}

namespace CCWin
{
    public partial class BackEventArgs
    {
        internal static void InitializeInstance(object instance) { }
    }

    public partial class ThemeEventArgs
    {
        internal static void InitializeInstance(object instance) { }
    }
}

namespace TextRendering
{
    partial class TextRenderingScope
    {
        internal static void InitializeInstance(object instance) { }
    }
}

namespace ResizableControlDesigners
{
    internal partial class ResizableControlDesigner
    {
        internal static void InitializeDesigner(object designer) { }
    }
}

namespace CCWin.SkinControl
{
    public partial class SkinLabel
    {
        internal static void InitializeLabel(object instance) { }
    }

    public partial class SkinTabControl
    {
        internal static void InitializeBase(object instance) { }
    }
}
