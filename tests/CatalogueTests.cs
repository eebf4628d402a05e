/*
 * Checks ParseConfig, ParseDDF and ConvertStr by turning their results into one text line per
 * device or parameter and comparing those lines with expected ones. Devices builds each device
 * line, using Eep to write an EEP as three hex pairs. The test that points the Resources link at a
 * temporary catalogue restores the link in its finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using ProComm.API.Common;
using ProComm.DDF;
using Xunit;

namespace ProComm.Tests
{
    /// <summary>
    /// The shipped catalogue (config.xml, RxEEP.xml, the DDFs) as the program reads it, and the
    /// text conversions its values and the typed IDs go through. One test points the catalogue
    /// link beside the test host elsewhere for a while, so no window test runs meanwhile.
    /// </summary>
    [Collection("Window")]
    public class CatalogueTests
    {
        private static string Eep(EepStruct eep)
        {
            // Example: Rorg 0xA5, Func 0x38, Type 0x08 gives A5-38-08; X2 pads a single digit with
            // a zero.
            return $"{eep.Rorg:X2}-{eep.Func:X2}-{eep.Type:X2}";
        }

        private static string[] Devices()
        {
            // Runs MainWindow's static constructor, which the runtime runs at most once, before
            // ParseConfig.Parse reads the catalogue.
            RuntimeHelpers.RunClassConstructor(typeof(MainWindow).TypeHandle);

            // Joins type, mains or battery, each DDF file with its product ID as hex without
            // dashes (07-FF-… from BitConverter becomes 07FF…), the TX EEPs, and the RX EEPs with
            // descriptions; a device without RX EEPs ends in "RX ".
            return ParseConfig.Parse().Select(d => d.Type + " | " + (d.IsMainsPowered ? "mains" : "battery") + " | " +
                string.Join(", ", d.DdfFiles.Select(f => f.FileName + " " + BitConverter.ToString(f.productId).Replace("-", ""))) + " | TX " +
                string.Join(", ", d.TxEEPs.Select(Eep)) + " | RX " + string.Join(", ", d.RxEEPs.Select(e => Eep(e) + " " + e.Description))).ToArray();
        }

        [Fact]
        public void ConfigListsEachTypeWithItsProductAndEeps()
        {
            var devices = Devices();

            // Equal on arrays also checks count and order, so an extra or reordered device fails.
            Assert.Equal(new[]
            {
                "Switch actuator | mains | SwitchActuator 07FF00000001 | TX A5-38-08 | RX F6-02-01 Rocker switch, 2 rocker, A5-38-08 Central command, gateway",
                "Temperature sensor | battery | TemperatureSensor 07FF00000002 | TX A5-02-05 | RX "
            }, devices);
        }

        [Fact]
        public void AnEntryWithoutAnOptionalElementLosesNoDevicesOrParameters()
        {
            // ours is the shipped Resources folder, beside is the Resources link next to the host
            // executable, and catalogue is a fresh temporary folder.
            string ours = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            string beside = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Resources");
            string catalogue = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(catalogue, "DDF"));
            // The device entry gives only its type and DDF file, and the first of two RX entries
            // for F6-02-01 has no description.
            File.WriteAllText(Path.Combine(catalogue, "config.xml"),
                "<Devices><Device type=\"Sensor\"><DDF_File>Sensor</DDF_File></Device></Devices>");
            File.WriteAllText(Path.Combine(catalogue, "RxEEP.xml"), "<Devices>" +
                "<Device><Eep><Rorg>0xF6</Rorg><Func>0x02</Func><Type>0x01</Type></Eep></Device>" +
                "<Device><Eep><Rorg>0xF6</Rorg><Func>0x02</Func><Type>0x01</Type></Eep><Description>Rocker</Description></Device></Devices>");
            // The TX EEP has no Type and the parameter has no Description.
            File.WriteAllText(Path.Combine(catalogue, "DDF", "Sensor.xml"), "<Device Product_ID=\"0x07FF00000009\">" +
                "<TX><EURID><EEP><Rorg>0xA5</Rorg><Func>0x02</Func></EEP></EURID></TX>" +
                "<RX><EEP><Rorg>0xF6</Rorg><Func>0x02</Func><Type>0x01</Type></EEP></RX>" +
                "<Param index=\"0\"><Enum><Default_Value>0</Default_Value><Length_In_Bytes>1</Length_In_Bytes><EnumList>" +
                "<Enum_Value index=\"0\"><Description>Off</Description></Enum_Value></EnumList></Enum></Param></Device>");
            RuntimeHelpers.RunClassConstructor(typeof(MainWindow).TypeHandle);
            // ln -sfn replaces the link in place, so beside points at the temporary catalogue
            // until the finally block points it back at ours.
            Process.Start("ln", "-sfn \"" + catalogue + "\" \"" + beside + "\"").WaitForExit();
            try
            {
                // Expected: battery when no power element is given, a missing TX Type read as 00,
                // and Rocker shown as the description of F6-02-01.
                Assert.Equal(new[] { "Sensor | battery | Sensor 07FF00000009 | TX A5-02-00 | RX F6-02-01 Rocker" }, Devices());
                var parameters = ParseDDF.Parse(Path.Combine(catalogue, "DDF", "Sensor.xml"));
                // The missing parameter Description reads as empty, which gives "0 : " before the
                // enum list.
                Assert.Equal("0 : 0 Off", parameters.Single().Index + " " + parameters.Single().Description + ": " +
                    string.Join(", ", parameters.Single().Enum.EnumList.Select(v => v.EnumValue.Index + " " + v.EnumValue.Description)));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests read the shipped catalogue
                // again.
                Process.Start("ln", "-sfn \"" + ours + "\" \"" + beside + "\"").WaitForExit();
            }
        }

        [Theory]
        [InlineData("SwitchActuator", new[]
        {
            "0 Default_State: enum of 2, 1 byte, default 0: 0 Off, 1 On",
            "1 Operating_Mode: enum of 3, 1 byte, default 0: 0 Switch, 1 Timer, 2 Pulse",
            "2 Delay_Time: scaled, 1 byte, default 0 s: 0..255 shown 0..100"
        })]
        [InlineData("TemperatureSensor", new[]
        {
            "0 LED_Indication: enum of 2, 1 byte, default 0: 0 Off, 1 On",
            "1 Report_Interval: scaled, 1 byte, default 10 min: 0..255 shown 0..100"
        })]
        public void DdfGivesEachParameterWithItsEnumOrScale(string ddf, string[] expected)
        {
            var parameters = ParseDDF.Parse(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "DDF", ddf + ".xml"));

            // HasEnum chooses the format: enum parameters list their values, the others show raw
            // range and shown scale, e.g. Delay_Time 0..255 shown as 0..100.
            Assert.Equal(expected, parameters.Select(p => p.Index + " " + p.Description + ": " + (p.Enum.HasEnum
                ? $"enum of {p.Enum.Count}, {p.Enum.LengthInBytes} byte, default {p.Enum.DefaultValue}: " +
                  string.Join(", ", p.Enum.EnumList.Select(v => v.EnumValue.Index + " " + v.EnumValue.Description))
                : $"scaled, {p.Scaled.Length_In_Bytes} byte, default {p.Scaled.Default_Value} {p.Scaled.Unit}: " +
                  $"{p.Scaled.Range.Min}..{p.Scaled.Range.Max} shown {p.Scaled.Scale.Min}..{p.Scaled.Scale.Max}")));
        }

        [Theory]
        [InlineData("01A20BFF", "01 A2 0B FF")]
        [InlineData("07ff00000001", "07 FF 00 00 00 01")]
        [InlineData("01A20BF", null)]
        [InlineData("01A20BFG", null)]
        public void ToByteArrayReadsHexPairsElseNull(string text, string bytes)
        {
            // Odd length (7 digits) and a non-hex digit (G) both give null; lowercase digits are
            // accepted.
            Assert.Equal(bytes == null ? null : ProtocolTests.Hex(bytes), ConvertStr.ToByteArray(text));
        }

        [Theory]
        [InlineData("0xA5", 0xA5)]
        [InlineData("0x38", 0x38)]
        [InlineData("38", 38)]
        public void ToByteReadsHexAfter0xElseDecimal(string text, int value)
        {
            // Without 0x the text is read as decimal, so 38 gives 38 and not 0x38 = 56.
            Assert.Equal((byte)value, ConvertStr.ToByte(text));
        }
    }
}
