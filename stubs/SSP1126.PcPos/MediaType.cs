// Plain stand-in for the card-terminal SDK: the ways a terminal is connected to this computer.
namespace SSP1126.PcPos.Infrastructure
{
    public enum MediaType
    {
        Serial2,
        EthernetRJ45,
        Serial,
        LAN
    }
}
