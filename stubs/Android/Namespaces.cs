// Stand-in: namespaces of Mono.Android, AndroidX, Material, MAUI and other Android-only libraries that the
// app's files import without using a member of them. They exist so that the imports resolve off-device.
namespace Android.Accounts { internal static class NamespaceAnchor { } }
namespace Android.Content.PM { internal static class NamespaceAnchor { } }
namespace Android.Gms.Maps.Model { internal static class NamespaceAnchor { } }
namespace Android.Graphics { internal static class NamespaceAnchor { } }
namespace Android.Graphics.Drawables { internal static class NamespaceAnchor { } }
namespace Android.Graphics.Drawables.Shapes { internal static class NamespaceAnchor { } }
namespace Android.Media { internal static class NamespaceAnchor { } }
namespace Android.OS { internal static class NamespaceAnchor { } }
namespace Android.Preferences { internal static class NamespaceAnchor { } }
namespace Android.Runtime { internal static class NamespaceAnchor { } }
namespace Android.Speech { internal static class NamespaceAnchor { } }
namespace Android.Views { internal static class NamespaceAnchor { } }
namespace Android.Views.Accessibility { internal static class NamespaceAnchor { } }
namespace Android.Views.InputMethods { internal static class NamespaceAnchor { } }
namespace Android.Webkit { internal static class NamespaceAnchor { } }
namespace Android.Widget { internal static class NamespaceAnchor { } }
namespace AndroidX.AppCompat.App { public class AlertDialog { } }
namespace AndroidX.Core.App { internal static class NamespaceAnchor { } }
namespace AndroidX.Core.Content { internal static class NamespaceAnchor { } }
namespace AndroidX.Core.Widget { internal static class NamespaceAnchor { } }
namespace AndroidX.Fragment.App { internal static class NamespaceAnchor { } }
namespace Google.Android.Material.Dialog { internal static class NamespaceAnchor { } }
namespace Java.IO { public class File { } }
namespace Java.Lang { internal static class NamespaceAnchor { } }
namespace Java.Nio { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.ApplicationModel { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.Controls { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.Controls.Platform { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.Essentials { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.Graphics { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.Networking { internal static class NamespaceAnchor { } }
namespace Microsoft.Maui.Storage { internal static class NamespaceAnchor { } }
namespace Org.Apache.Http.Impl.Cookie { internal static class NamespaceAnchor { } }
namespace Org.Json { internal static class NamespaceAnchor { } }
namespace PCLCrypto { internal static class NamespaceAnchor { } }
namespace Plugin.InAppBilling { internal static class NamespaceAnchor { } }
namespace Android.Provider { public static class MediaStore { } }
namespace Android.Icu.Text { public static class CaseMap { } }
namespace Microsoft.Maui.ApplicationModel.DataTransfer { internal static class NamespaceAnchor { } }
