namespace Utilities
{
    /// <summary>PageDetailList imports this namespace; nothing of it is used.</summary>
    internal static class NamespaceAnchor { }
}
