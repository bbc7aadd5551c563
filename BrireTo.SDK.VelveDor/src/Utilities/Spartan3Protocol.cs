namespace BrireTo.SDK.VelveDor.Utilities
{
    /// <summary>
    /// The result codes of a Spartan 3 protocol answer.
    /// </summary>
    public enum Spartan3ResultCodes
    {
        OK,
        SYNTAX_ERROR
    }

    /// <summary>
    /// Register commands sent to a Spartan 3 meter by their name.
    /// </summary>
    public enum Spartan3VariableRegisterCodes
    {
        RESET_VARIABLE_FILE
    }

    /// <summary>
    /// One answer of a Spartan 3 meter to a command: its result code and the text that came with
    /// it.
    /// </summary>
    public struct Spartan3ProtocolSegment
    {
        public Spartan3ProtocolSegment(Spartan3ResultCodes resultCode, string payload = null)
        {
            ResultCode = resultCode;
            Payload = payload;
        }

        public Spartan3ResultCodes ResultCode { get; }

        public string Payload { get; }
    }
}
