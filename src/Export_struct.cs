using System.Collections.Generic;

namespace ProComm
{
    /// <summary>
    /// Content of an export file: the device configuration panel and, for mains-powered devices,
    /// the inbound link table.
    /// </summary>
    public class Export_struct
    {
        public List<Inbound> Inbound;
        public Parameter parameter;
    }

    /// <summary>
    /// The parameters of one device type, in panel order.
    /// </summary>
    public class Parameter
    {
        public string Name;
        public List<ParameterData> Data = new List<ParameterData>();

        public Parameter()
        {
        }

        public Parameter(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// type is "check", "combo" or "text"; value is what the control shows.
    /// </summary>
    public struct ParameterData
    {
        public string type;
        public string value;
    }

    public struct Inbound
    {
        public byte Index;
        public string DeviceId;
        public string Eep;
        public string Channel;
    }
}
