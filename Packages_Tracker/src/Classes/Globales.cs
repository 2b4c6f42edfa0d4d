namespace Classes
{
    /// <summary>
    /// Global values of the carriers (named by `using static Classes.Globales`).
    /// </summary>
    public static class Globales
    {
    }
}
