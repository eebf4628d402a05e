using ProComm.API.Common;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ProComm.DDF
{
    public struct DdfStruct
    {
        public string FileName;
        public byte[] productId;
        public DdfStruct(bool state)
        {
            FileName = "";
            productId = new byte[6];
        }
    }

    public struct DeviceStuct
    {
        public string Type;
        public bool IsMainsPowered;
        public List<DdfStruct> DdfFiles;
        public List<EepStruct> TxEEPs;
        public List<EepStruct> RxEEPs;
        public DeviceStuct(bool state)
        {
            Type = "Type not defined";
            IsMainsPowered = state;
            DdfFiles = new List<DdfStruct>();
            TxEEPs = new List<EepStruct>();
            RxEEPs = new List<EepStruct>();
        }
    }

    /// <summary>
    /// Parsing of the device configuration files.
    /// </summary>

    class ParseConfig
    {

        public static List<DeviceStuct> Parse()
        {
            try
            {

                XmlDocument loadedData = new XmlDocument();
                XmlDocument loadedEEPs = new XmlDocument();
                var 
    rootDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Resources");
                // Each file is matched by exact name in Resources next to the executable; a
                // missing directory throws and Parse returns null.
                var configFile = System.IO.Directory.EnumerateFiles(rootDir, "config.xml");
                var rxeepFile = System.IO.Directory.EnumerateFiles(rootDir, "RxEEP.xml");
                var rootDDf = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Resources", "DDF");
                var productsIds = System.IO.Directory.EnumerateFiles(rootDDf, "*.xml");
                
                // One instance is reused for every EEP and cleared before each one; as a struct it
                // is copied on each Add.
                EepStruct eep = new EepStruct();
                foreach (string currentEep in rxeepFile)
                {
                    // If several files matched, only the last one loaded stays in the document.
                    loadedEEPs.Load(currentEep);
                }

                foreach (string currentFile in configFile)
                {
                    loadedData.Load(currentFile);
                }

                XmlNodeList devicesNode = loadedData.GetElementsByTagName("Device");
                XmlNodeList rxEepsNode = loadedEEPs.GetElementsByTagName("Device");
                List<DeviceStuct> _devices = new List<DeviceStuct>();
                foreach (XmlNode node in devicesNode)
                {
                    DeviceStuct Dev = new DeviceStuct(false);   // Default if nothing.

                    // Devices without a type attribute are skipped entirely.
                    if (node.Attributes != null && node.Attributes["type"] != null) Dev.Type = node.Attributes["type"].Value;
                    else continue;

                    // A device with no MainsPowered element keeps the default, battery-powered.
                    if (node.SelectNodes("MainsPowered").Count > 0)
                    {
                        if(node.SelectNodes("MainsPowered")[0].InnerText.Equals("Yes", StringComparison.OrdinalIgnoreCase)) Dev.IsMainsPowered = true;
                        else Dev.IsMainsPowered = false;


                    }

                    if (node.SelectNodes("DDF_File") != null)
                    {

                        foreach (XmlNode _node in node.SelectNodes("DDF_File"))
                        {
                            // InnerText is never null, so empty file names go on and match no
                            // file.
                            if (_node.InnerText == null) continue;

                            DdfStruct ddfStruct = new DdfStruct
                            {
                                FileName = _node.InnerText
                            };
                            foreach (string currentFile in productsIds)
                            {
                                // Matches the file name without its extension.
                                if (System.IO.Path.GetFileNameWithoutExtension(currentFile) != _node.InnerText) continue;

                                XmlDocument loadedProductId = new XmlDocument();
                                loadedProductId.Load(currentFile);

                                XmlNodeList ProductIDNode = loadedProductId.GetElementsByTagName("Device");

                                foreach (XmlNode productIDnode in ProductIDNode)
                                {
                                    // Drops "0x" prefixes before converting the Product_ID text
                                    // into bytes.
                                    if (productIDnode.Attributes != null && productIDnode.Attributes["Product_ID"] != null) ddfStruct.productId = ConvertStr.ToByteArray(productIDnode.Attributes["Product_ID"].Value.Replace("0x", ""));

                                    else continue;
                                    Dev.DdfFiles.Add(ddfStruct);
                                    foreach (XmlNode productIDnodeTX in productIDnode.SelectNodes("TX"))
                                    {
                                        foreach (XmlNode span in productIDnodeTX.SelectNodes("EURID"))
                                        {
                                            foreach (XmlNode _span in span.SelectNodes("EEP"))
                                            {
                                                // A missing Rorg, Func or Type element leaves that
                                                // field 0.
                                                eep = new EepStruct();
                                                if (_span.SelectNodes("Rorg").Count > 0) eep.Rorg = ConvertStr.ToByte(_span.SelectNodes("Rorg")[0].InnerText);
                                                if (_span.SelectNodes("Func").Count > 0) eep.Func = ConvertStr.ToByte(_span.SelectNodes("Func")[0].InnerText);
                                                if (_span.SelectNodes("Type").Count > 0) eep.Type = ConvertStr.ToByte(_span.SelectNodes("Type")[0].InnerText);
                                                Dev.TxEEPs.Add(eep);
                                            }
                                        }

                                    }

                                    foreach(XmlNode productIDnodeRX in productIDnode.SelectNodes("RX"))
                                    {
                                        foreach (XmlNode rx_span in productIDnodeRX.SelectNodes("EEP"))
                                        {
                                            if (rx_span.SelectNodes("Rorg").Count == 0) continue;
                                            if (rx_span.SelectNodes("Func").Count == 0) continue;
                                            if (rx_span.SelectNodes("Type").Count == 0) continue;
                                            eep = new EepStruct();
                                            eep.Rorg = ConvertStr.ToByte(rx_span.SelectNodes("Rorg")[0].InnerText);
                                            eep.Func = ConvertStr.ToByte(rx_span.SelectNodes("Func")[0].InnerText);
                                            eep.Type = ConvertStr.ToByte(rx_span.SelectNodes("Type")[0].InnerText);
                                            // Searches the receive catalogue for an entry with the
                                            // same Rorg, Func and Type text; comparison is exact
                                            // string equality.
                                            foreach (XmlNode rxeepSpec in rxEepsNode)
                                            {
                                                bool stop = false;
                                                foreach (XmlNode rxEeps_span in rxeepSpec.SelectNodes("Eep"))
                                                {
                                                    if (rxEeps_span.SelectNodes("Rorg").Count == 0) continue;
                                                    if (rxEeps_span.SelectNodes("Func").Count == 0) continue;
                                                    if (rxEeps_span.SelectNodes("Type").Count == 0) continue;
                                                    if (rx_span.SelectNodes("Rorg")[0].InnerText == rxEeps_span.SelectNodes("Rorg")[0].InnerText &&
                                                        rx_span.SelectNodes("Func")[0].InnerText == rxEeps_span.SelectNodes("Func")[0].InnerText &&
                                                        rx_span.SelectNodes("Type")[0].InnerText == rxEeps_span.SelectNodes("Type")[0].InnerText)
                                                    {
                                                        stop = true;
                                                        break;
                                                    }

                                                }
                                                if (!stop) continue;
                                                if (rxeepSpec.SelectNodes("Description").Count > 0)
                                                {
                                                    eep.Description = rxeepSpec.SelectNodes("Description")[0].InnerText;

                                                    // Stops at the first matching catalogue device that
                                                    // has a Description.
                                                    break;
                                                }
                                            }
                                            
                                            // Added even without a catalogue match, then with no
                                            // Description.
                                            Dev.RxEEPs.Add(eep);
                                        }
                                    }
                                    // Only the first Device element with a Product_ID in the
                                    // matched file is used.
                                    break;
                                }//End Foreach(id in Resource)
                                // Only the first file of that name is read.
                                break;
                            }
                        }//End Foreach(eepnode in Spec.eep)
                    }//End IF (not equal null)


                    _devices.Add(Dev);
                }//End Foreach(XmlNode node in devicesNode)

                return _devices;

            }
            catch (Exception)
            {
                return null;
            }

        }//End Parse
    }//End Class
}//End NS
