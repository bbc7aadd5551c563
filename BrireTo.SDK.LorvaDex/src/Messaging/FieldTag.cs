namespace BrireTo.SDK.LorvaDex.Messaging
{
    /// <summary>
    /// Names of the fields of a meter's info object in connection-server messages.
    /// </summary>
    public enum FieldTag
    {
        deviceType,
        deviceSerialNumberString,
        thirdPartyIDString,
        meterIdentifier
    }
}
