namespace Classes
{
    /// <summary>
    /// One step of a sync: "UP" uploads the file to the sync folder, "DEL" removes it there.
    /// </summary>
    public class ClaseSyncInstructions
    {
        public string Instruction { get; set; }
        public string File { get; set; }

        public ClaseSyncInstructions() { }

        public ClaseSyncInstructions(string instruction, string file)
        {
            Instruction = instruction;
            File = file;
        }
    }
}
