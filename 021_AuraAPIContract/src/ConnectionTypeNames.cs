/*
 * Names two connection kinds, MQTT and OPC UA, with fixed values 0 and 1.
 */
namespace Aura.API.Contract
{
    public enum ConnectionTypeNames
    {
        Mqtt = 0,
        OpcUa = 1,
    }
}
