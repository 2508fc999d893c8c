namespace Framework.Library.Enum
{
    /// <summary>
    /// Maker of the machine: NAP for the framework's own maker, Misc for the others
    /// </summary>
    public enum MachineType
    {
        NAP = 0,
        Misc = 1
    }
}
