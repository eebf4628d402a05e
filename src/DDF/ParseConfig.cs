/*
 * Builds the list of known devices from XML files in a Resources folder beside the executable.
 * Parse loads config.xml for the devices and RxEEP.xml as a catalogue. For each typed Device it
 * reads the power source and DDF_File names, opens the matching file in Resources/DDF for its
 * Product_ID, TX EEPs and RX EEPs, and looks up a Description for each RX EEP in the catalogue.
 * The structs only hold data; their lists come from the bool constructors and are shared by every
 * copy of a struct.
 */
using ProComm.API.Common;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ProComm.DDF
{
    public struct DdfStruct
    {
        public string FileName;
        /// <summary>
        /// Six bytes only when made with the bool constructor; Parse builds its DdfStruct with an
        /// object initializer, so productId stays null until a Product_ID is read.
        /// </summary>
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
        /// <summary>
        /// The state argument becomes IsMainsPowered. The lists are created here and are null in a
        /// default DeviceStuct, so Parse uses this constructor before adding to them.
        /// </summary>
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

        /// <summary>
        /// Returns one DeviceStuct per typed Device element, in document order, or null if any step
        /// throws, for example when the Resources or Resources/DDF folder is missing, an XML file
        /// is malformed or a conversion fails.
        /// </summary>
        public static List<DeviceStuct> Parse()
        {
            try
            {

                XmlDocument loadedData = new XmlDocument();
                XmlDocument loadedEEPs = new XmlDocument();
                var rootDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Resources");
                // With no wildcard the pattern names one file; if it is absent nothing is loaded,
                // the document stays empty and Parse returns an empty list.
                var configFile = System.IO.Directory.EnumerateFiles(rootDir, "config.xml");
                // If RxEEP.xml is absent the catalogue is empty and each RX EEP is kept without a
                // Description.
                var rxeepFile = System.IO.Directory.EnumerateFiles(rootDir, "RxEEP.xml");
                var ddfDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Resources", "DDF");
                // This sequence is enumerated again for each DDF_File name below.
                var ddfFiles = System.IO.Directory.EnumerateFiles(ddfDir, "*.xml");
                
                // One instance is reused for every EEP and cleared before each one; as a struct it
                // is copied on each Add.
                EepStruct eep = new EepStruct();
                foreach (string currentEep in rxeepFile)
                {
                    // Load replaces the whole document, so if several files matched only the last
                    // would remain.
                    loadedEEPs.Load(currentEep);
                }

                foreach (string currentFile in configFile)
                {
                    loadedData.Load(currentFile);
                }

                XmlNodeList devicesNode = loadedData.GetElementsByTagName("Device");
                XmlNodeList rxEepsNode = loadedEEPs.GetElementsByTagName("Device");
                List<DeviceStuct> devices = new List<DeviceStuct>();
                foreach (XmlNode node in devicesNode)
                {
                    DeviceStuct device = new DeviceStuct(false);   // Default if nothing.

                    // A Device element with no type attribute is skipped and adds nothing to the
                    // result.
                    if (node.Attributes != null && node.Attributes["type"] != null) device.Type = node.Attributes["type"].Value;
                    else continue;

                    // A device with no MainsPowered element keeps the default, battery-powered.
                    if (node.SelectNodes("MainsPowered").Count > 0)
                    {
                        // Only the text Yes, in any letter case, counts as mains powered; any
                        // other text, such as No or an empty element, sets false.
                        if(node.SelectNodes("MainsPowered")[0].InnerText.Equals("Yes", StringComparison.OrdinalIgnoreCase)) device.IsMainsPowered = true;
                        else device.IsMainsPowered = false;


                    }

                    if (node.SelectNodes("DDF_File") != null)
                    {

                        foreach (XmlNode ddfNode in node.SelectNodes("DDF_File"))
                        {
                            // InnerText is never null, so empty file names go on and match no
                            // file.
                            if (ddfNode.InnerText == null) continue;

                            DdfStruct ddfStruct = new DdfStruct
                            {
                                FileName = ddfNode.InnerText
                            };
                            // The != test is ordinal and case-sensitive: a DDF_File of Sensor
                            // matches Resources/DDF/Sensor.xml but not sensor.xml.
                            foreach (string currentFile in ddfFiles)
                            {
                                // Matches the file name without its extension.
                                if (System.IO.Path.GetFileNameWithoutExtension(currentFile) != ddfNode.InnerText) continue;

                                XmlDocument loadedProductId = new XmlDocument();
                                loadedProductId.Load(currentFile);

                                // Within the DDF file the first Device element carrying a
                                // Product_ID supplies the product ID and all EEPs; Device elements
                                // without one are passed over.
                                XmlNodeList ProductIDNode = loadedProductId.GetElementsByTagName("Device");

                                foreach (XmlNode productIDnode in ProductIDNode)
                                {
                                    // Every 0x in the attribute is removed, not only a leading
                                    // one, before conversion.
                                    if (productIDnode.Attributes != null && productIDnode.Attributes["Product_ID"] != null) ddfStruct.productId = ConvertStr.ToByteArray(productIDnode.Attributes["Product_ID"].Value.Replace("0x", ""));

                                    else continue;
                                    // The struct is copied into the list after productId is set,
                                    // so a DDF_File naming no existing file, or one with no
                                    // Product_ID, leaves no entry.
                                    device.DdfFiles.Add(ddfStruct);
                                    // TX EEPs come from every EEP under every EURID under every TX
                                    // element and get no catalogue Description.
                                    foreach (XmlNode productIDnodeTX in productIDnode.SelectNodes("TX"))
                                    {
                                        foreach (XmlNode euridNode in productIDnodeTX.SelectNodes("EURID"))
                                        {
                                            foreach (XmlNode txEepNode in euridNode.SelectNodes("EEP"))
                                            {
                                                // A missing Rorg, Func or Type element leaves that
                                                // field 0.
                                                eep = new EepStruct();
                                                if (txEepNode.SelectNodes("Rorg").Count > 0) eep.Rorg = ConvertStr.ToByte(txEepNode.SelectNodes("Rorg")[0].InnerText);
                                                if (txEepNode.SelectNodes("Func").Count > 0) eep.Func = ConvertStr.ToByte(txEepNode.SelectNodes("Func")[0].InnerText);
                                                if (txEepNode.SelectNodes("Type").Count > 0) eep.Type = ConvertStr.ToByte(txEepNode.SelectNodes("Type")[0].InnerText);
                                                device.TxEEPs.Add(eep);
                                            }
                                        }

                                    }

                                    foreach(XmlNode productIDnodeRX in productIDnode.SelectNodes("RX"))
                                    {
                                        foreach (XmlNode rxEepNode in productIDnodeRX.SelectNodes("EEP"))
                                        {
                                            // An RX EEP lacking any of Rorg, Func or Type is
                                            // dropped, not added with zeros.
                                            if (rxEepNode.SelectNodes("Rorg").Count == 0) continue;
                                            if (rxEepNode.SelectNodes("Func").Count == 0) continue;
                                            if (rxEepNode.SelectNodes("Type").Count == 0) continue;
                                            eep = new EepStruct();
                                            eep.Rorg = ConvertStr.ToByte(rxEepNode.SelectNodes("Rorg")[0].InnerText);
                                            eep.Func = ConvertStr.ToByte(rxEepNode.SelectNodes("Func")[0].InnerText);
                                            eep.Type = ConvertStr.ToByte(rxEepNode.SelectNodes("Type")[0].InnerText);
                                            // The lookup compares the raw Rorg, Func and Type
                                            // texts, not the converted bytes, so A5 and 0xA5 do
                                            // not match. The first catalogue Device with a
                                            // matching Eep and a Description supplies it; a match
                                            // with no Description lets the search go on.
                                            foreach (XmlNode catalogueDevice in rxEepsNode)
                                            {
                                                bool stop = false;
                                                // The catalogue element is named Eep in this letter
                                                // case while the DDF uses EEP; XPath names are
                                                // case-sensitive.
                                                foreach (XmlNode catalogueEepNode in catalogueDevice.SelectNodes("Eep"))
                                                {
                                                    if (catalogueEepNode.SelectNodes("Rorg").Count == 0) continue;
                                                    if (catalogueEepNode.SelectNodes("Func").Count == 0) continue;
                                                    if (catalogueEepNode.SelectNodes("Type").Count == 0) continue;
                                                    if (rxEepNode.SelectNodes("Rorg")[0].InnerText == catalogueEepNode.SelectNodes("Rorg")[0].InnerText &&
                                                        rxEepNode.SelectNodes("Func")[0].InnerText == catalogueEepNode.SelectNodes("Func")[0].InnerText &&
                                                        rxEepNode.SelectNodes("Type")[0].InnerText == catalogueEepNode.SelectNodes("Type")[0].InnerText)
                                                    {
                                                        stop = true;
                                                        break;
                                                    }

                                                }
                                                if (!stop) continue;
                                                if (catalogueDevice.SelectNodes("Description").Count > 0)
                                                {
                                                    eep.Description = catalogueDevice.SelectNodes("Description")[0].InnerText;

                                                    break;
                                                }
                                            }
                                            
                                            // Added even without a catalogue match, then with no
                                            // Description.
                                            device.RxEEPs.Add(eep);
                                        }
                                    }
                                    // Ends the scan of this file's Device elements after the first
                                    // one with a Product_ID.
                                    break;
                                }//End Foreach(id in Resource)
                                // Only the first file of that name is read.
                                break;
                            }
                        }//End Foreach(eepnode in Spec.eep)
                    }//End IF (not equal null)


                    // A device is kept even when none of its DDF files matched, then with empty
                    // DdfFiles, TxEEPs and RxEEPs.
                    devices.Add(device);
                }//End Foreach(XmlNode node in devicesNode)

                return devices;

            }
            catch (Exception)
            {
                return null;
            }

        }//End Parse
    }//End Class
}//End NS
