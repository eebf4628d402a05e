/*
 * Reads the Param elements of one DDF XML file into a list of ParamStruct values, each with an
 * index, a Description and optional Enum and Scaled definitions. Parse fills a fresh ParamStruct
 * per Param, sets HasEnum or HasScaled when the matching child exists, and adds a copy to the
 * list; the nested structs only hold data.
 */
using ProComm.API.Common;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ProComm.DDF
{

    public struct EnumStruct
    {
        public bool HasEnum;
        public byte Count;
        public byte DefaultValue;
        public byte SignalType;
        public byte ValueType;
        public byte Resolution;
        public byte LengthInBytes;
        public List<EnumListStruct> EnumList;
        /// <summary>
        /// The list is created here; a default EnumStruct has a null EnumList, so Parse relies on
        /// ParamStruct's constructor calling this one.
        /// </summary>
        public EnumStruct(bool state)
        {
            HasEnum = state;
            Count = 0;
            DefaultValue = 0;
            SignalType = 0;
            ValueType = 0;
            Resolution = 0;
            LengthInBytes = 0;
            EnumList = new List<EnumListStruct>();
        }
    }

    public struct ScaledStruct
    {
        public bool HasScaled;
        public int Default_Value;
        public byte Length_In_Bytes;
        public string Unit;
        public MinMaxStruct Range;
        public MinMaxStruct Scale;
        public ScaledStruct(bool state)
        {
            HasScaled = state;
            Default_Value = 0;
            Length_In_Bytes = 0;
            Unit = "";
            Range = new MinMaxStruct();
            Scale = new MinMaxStruct();
        }
    }

    public struct ParamStruct
    {
        public byte Index;
        public string Description;
        public EnumStruct Enum;

        public ScaledStruct Scaled;
        /// <summary>
        /// Passes state on as both HasEnum and HasScaled; Parse passes false, so each flag turns
        /// true only when a matching child element is found.
        /// </summary>
        public ParamStruct(bool state)
        {
            Index = 0;
            Description = "";
            Enum = new EnumStruct(state);
            Scaled = new ScaledStruct(state);
        }
    }

    class ParseDDF
    {
        /// <summary>
        /// Returns the Params in document order, or null when the file does not exist, holds no
        /// Param element, or any load or conversion throws.
        /// </summary>
        public static List<ParamStruct> Parse(string filePath)
        {
            try
            {
                List<ParamStruct> _params = null;
                XmlDocument loadedData = new XmlDocument();

                if (!System.IO.File.Exists(filePath)) return null;

                loadedData.Load(filePath);

                XmlNodeList paramNodes = loadedData.GetElementsByTagName("Param");

                // With no Param elements the list is never created and null is returned rather
                // than an empty list.
                if (paramNodes.Count > 0) _params = new List<ParamStruct>();

                foreach (XmlNode node in paramNodes)
                {

                    var param = new ParamStruct(false);

                    // A Param without an index attribute keeps Index 0.
                    if (node.Attributes != null && node.Attributes["index"] != null)
                        param.Index = ConvertStr.ToByte(node.Attributes["index"].Value);
                    // A Param with no Description keeps an empty one.
                    if (node.SelectNodes("Description").Count > 0)
                        param.Description = node.SelectNodes("Description")[0].InnerText;

                    // Several Enum children merge into one EnumStruct: later Default_Value and
                    // Length_In_Bytes overwrite earlier ones, while all their values append to
                    // EnumList.
                    foreach (XmlNode node_enum in node.SelectNodes("Enum"))
                    {
                        param.Enum.HasEnum = true;


                        if (node_enum.SelectNodes("Default_Value").Count > 0)
                            param.Enum.DefaultValue = ConvertStr.ToByte(node_enum.SelectNodes("Default_Value")[0].InnerText);
                        if (node_enum.SelectNodes("Length_In_Bytes").Count > 0)
                            param.Enum.LengthInBytes = ConvertStr.ToByte(node_enum.SelectNodes("Length_In_Bytes")[0].InnerText);

                        foreach (XmlNode node_enumlist in node_enum.SelectNodes("EnumList"))
                        {
                            // Count is cast to byte, so more than 255 values wrap; with several
                            // EnumLists it holds the size of all of them.
                            param.Enum.Count += (byte)node_enumlist.SelectNodes("Enum_Value").Count;
                            // Entries keep document order; an Enum_Value lacking index or
                            // Description is added anyway, with that field left unset.
                            foreach (XmlNode node_enum_val in node_enumlist.SelectNodes("Enum_Value"))
                            {
                                EnumListStruct enum_val = new EnumListStruct();

                                if (node_enum_val.Attributes != null && node_enum_val.Attributes["index"] != null)
                                    enum_val.EnumValue.Index = ConvertStr.ToByte(node_enum_val.Attributes["index"].Value);
                                if (node_enum_val.SelectNodes("Description").Count > 0)
                                    enum_val.EnumValue.Description = node_enum_val.SelectNodes("Description")[0].InnerText;

                                param.Enum.EnumList.Add(enum_val);

                            }//End Foreach Enum_Value
                        }//End Foreach Enumlist
                    }

                    // Scaled numbers go through Convert.ToInt32, which takes decimal text such as
                    // -40 or 100; text like 0x10 throws FormatException, and Parse then returns
                    // null for the whole file.
                    foreach (XmlNode node_scaled in node.SelectNodes("Scaled"))
                    {
                        param.Scaled.HasScaled = true;

                        if (node_scaled.SelectNodes("Length_In_Bytes").Count > 0)
                            param.Scaled.Length_In_Bytes = ConvertStr.ToByte(node_scaled.SelectNodes("Length_In_Bytes")[0].InnerText);

                        if (node_scaled.SelectNodes("Default_Value").Count > 0)
                        {
                            param.Scaled.Default_Value = Convert.ToInt32(node_scaled.SelectNodes("Default_Value")[0].InnerText);
                        }
                        if (node_scaled.SelectNodes("Unit").Count > 0)
                            param.Scaled.Unit = node_scaled.SelectNodes("Unit")[0].InnerText;

                        // With several Range or Scale elements the last Min and Max found win; a
                        // missing Min or Max keeps the value it had.
                        foreach (XmlNode node_range in node_scaled.SelectNodes("Range"))
                        {
                            if (node_range.SelectNodes("Min").Count > 0)
                                param.Scaled.Range.Min = Convert.ToInt32(node_range.SelectNodes("Min")[0].InnerText);
                            if (node_range.SelectNodes("Max").Count > 0)
                                param.Scaled.Range.Max = Convert.ToInt32(node_range.SelectNodes("Max")[0].InnerText);
                        }

                        foreach (XmlNode node_Scale in node_scaled.SelectNodes("Scale"))
                        {
                            if (node_Scale.SelectNodes("Min").Count > 0)
                                param.Scaled.Scale.Min = Convert.ToInt32(node_Scale.SelectNodes("Min")[0].InnerText);
                            if (node_Scale.SelectNodes("Max").Count > 0)
                                param.Scaled.Scale.Max = Convert.ToInt32(node_Scale.SelectNodes("Max")[0].InnerText);
                        }
                    }

                    // param is a struct, so the list gets a copy; its EnumList reference is shared
                    // with that copy.
                    _params.Add(param);


                }//End Foreach(XmlNode node in paramNodes)

                return _params;

            }
            catch(Exception)
            {
                return null;
            }
        }//End Parse

    }
}
