using ProComm.API;
using ProComm.HAL;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ProComm.Reman
{
	/// <summary>
	/// Set Paramers
	/// </summary>
	public struct Set_Parameter_struct
	{
		/// <summary>
		/// Index Parametr
		/// </summary>
		public readonly UInt16 Index;
		/// <summary>
		/// Length Parameter
		/// </summary>
		public readonly byte Length;
		/// <summary>
		/// Value parameter
		/// </summary>
		public readonly UInt32 Value;
		/// <summary>
		/// Cosntructor
		/// </summary>
		/// <param name="i"></param>
		/// <param name="l"></param>
		/// <param name="v"></param>
		public Set_Parameter_struct(UInt16 i, byte l, UInt32 v)
		{
			// Value is sent using only its low Length bytes, so Length should stay within 1 to 4.
			this.Index = i;
			this.Length = l;
			this.Value = v;
		}
	}

	/// <summary>
	/// Product ID a device answered with
	/// </summary>
	public struct ProductId_Struct
	{
		public readonly byte[] deviceId;
		public readonly byte[] productId;
		public ProductId_Struct(byte[] deviceId, byte[] productId)
		{
			this.deviceId = deviceId;
			this.productId = productId;
		}
	}

	/// <summary>
	/// What the link table metadata says of a device's tables
	/// </summary>
	public struct LinkTableMetadata_Struct
	{
		public readonly bool hasOutbound;
		public readonly bool hasInbound;
		/// <summary>
		/// Maximum number of inbound entries, the rows the Inbound panel gets
		/// </summary>
		public readonly byte inboundSize;
		/// <summary>
		/// Byte 0: bit 0x20 outbound table supported, bit 0x10 inbound table supported; bytes 1 to
		/// 4: current and maximum outbound size, current and maximum inbound size.
		/// </summary>
		public LinkTableMetadata_Struct(byte[] data)
		{
			this.hasOutbound = (data[0] & 0x20) != 0;
			this.hasInbound = (data[0] & 0x10) != 0;
			this.inboundSize = data[4];
		}
	}

	/// <summary>
	/// Link table metadata of a device
	/// </summary>
	public struct LinkTable_Struct
	{
		public readonly byte[] deviceId;
		public readonly LinkTableMetadata_Struct metaData;
		public LinkTable_Struct(byte[] deviceId, byte[] data)
		{
			this.deviceId = deviceId;
			this.metaData = new LinkTableMetadata_Struct(data);
		}
	}

	/// <summary>
	/// Set linktable structure
	/// </summary>
	public struct Set_LinkTable_struct
	{
		/// <summary>
		/// Index of channel
		/// </summary>
		public readonly byte Index;
		/// <summary>
		/// Device Id
		/// </summary>
		public readonly byte[] DeviceId;
		/// <summary>
		/// EEP of device
		/// </summary>
		public readonly byte[] Eep;
		/// <summary>
		/// Channel number
		/// </summary>
		public readonly byte Channel;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="i"></param>
		/// <param name="id"></param>
		/// <param name="eep"></param>
		/// <param name="c"></param>
		public Set_LinkTable_struct(byte i, byte[] id, byte[] eep, byte c)
		{
			this.Index = i;
			// Exactly 4 ID and 3 EEP bytes are copied; shorter arrays throw ArgumentException.
			this.DeviceId = new byte[4];
			Array.Copy(id, 0, this.DeviceId, 0, 4);
			this.Eep = new byte[3];
			Array.Copy(eep, 0, this.Eep, 0, 3);
			this.Channel = c;
		}
	}

	/// <summary>
	/// Remote management commands sent over the serial port.
	/// </summary>
	class Recom
	{
		/// <summary>
		/// Set Paramerter 
		/// </summary>
		/// <param name="deviceId">Device id</param>
		/// <param name="parameters">Paramerter</param>
		/// <param name="serialPort">Serialport</param>
		public async static void SetParameter(byte[] deviceId, List<Set_Parameter_struct> parameters, SerialPortCommunication serialPort)
		{
			// Optional data: 4-byte destination ID, then fixed bytes; header[2] gives its length,
			// 10.
			byte[] optionalData = new byte[10];

			Array.Copy(deviceId, 0, optionalData, 0, 4);
			optionalData[4] = 0x00;
			optionalData[5] = 0x00;
			optionalData[6] = 0x00;
			optionalData[7] = 0x00;
			optionalData[8] = 0xff;
			optionalData[9] = 0x00;

			UInt16 dataLength = 0;
			// All encoded entries together must fit in 256 bytes or the write throws
			// IndexOutOfRangeException.
			byte[] buffer = new byte[256];
			byte[] header = new byte[4];

			UInt16 buf_ptr = 0;
			// Each entry: 2-byte index, length, then Length bytes of Value, high bytes first; e.g.
			// 0x0102, 2, 0x1234 gives 01 02 02 12 34.
			foreach (Set_Parameter_struct item in parameters)
			{
				buffer[buf_ptr++] = (byte)(item.Index >> 8);
				buffer[buf_ptr++] = (byte)item.Index;
				buffer[buf_ptr++] = item.Length;
				for (int i = item.Length - 1; i >= 0; i--)
				{
					buffer[buf_ptr++] = (byte)(item.Value >> (8 * i));
				}
			}

			// Four fixed data bytes plus the entries; one entry with Length 2 gives 4 + 5 = 9.
			dataLength = (UInt16)(4 + buf_ptr);

			byte[] sync = new byte[] { 0x55 };
			header[0] = (byte)(dataLength >> 8);
			header[1] = (byte)(dataLength);
			header[2] = 0x0a;
			header[3] = 0x07;
			byte[] crch = new byte[] { Crc8.ComputeChecksum(header) };
			byte[] data = new byte[dataLength];
			data[0] = 0x02;
			data[1] = 0x31;
			data[2] = 0x07;
			data[3] = 0xFF;

			Array.Copy(buffer, 0, data, 4, dataLength - 4);

			// The data CRC spans data followed by optional data, in that order.
			byte[] crcd = new byte[] { Crc8.ComputeChecksum(Common.ConcatArrays(data, optionalData)) };
			// Frame order: sync, header, header CRC, data, optional data, data CRC.
			byte[] packet = Common.ConcatArrays(sync, header, crch, data, optionalData, crcd);
			// Returns to the caller here; as async void, write errors cannot be awaited by the
			// caller.
			await Task.Delay(1);
			serialPort.WriteDataBytes(packet);
		}

		/// <summary>
		/// Set Linktable
		/// </summary>
		/// <param name="deviceId"></param>
		/// <param name="entries"></param>
		/// <param name="serialPort"></param>
		public async static void SetLinkTable(byte[] deviceId, List<Set_LinkTable_struct> entries, SerialPortCommunication serialPort)
		{
			byte[] optionalData = new byte[10];

			Array.Copy(deviceId, 0, optionalData, 0, 4);
			optionalData[4] = 0x00;
			optionalData[5] = 0x00;
			optionalData[6] = 0x00;
			optionalData[7] = 0x00;
			optionalData[8] = 0xff;
			optionalData[9] = 0x00;
			byte[] sync = new byte[] { 0x55 };
			byte[] header = new byte[4];
			byte[] buffer = new byte[256];

			UInt16 dataLength = 0;
			UInt16 buf_ptr = 0;
			// Each entry takes 9 bytes, so at most 28 entries fit the 256-byte buffer.
			foreach (Set_LinkTable_struct item in entries)
			{
				buffer[buf_ptr++] = item.Index;
				buffer[buf_ptr++] = item.DeviceId[0];
				buffer[buf_ptr++] = item.DeviceId[1];
				buffer[buf_ptr++] = item.DeviceId[2];
				buffer[buf_ptr++] = item.DeviceId[3];
				buffer[buf_ptr++] = item.Eep[0];
				buffer[buf_ptr++] = item.Eep[1];
				buffer[buf_ptr++] = item.Eep[2];
				buffer[buf_ptr++] = item.Channel;
			}

			// Entries plus four fixed bytes plus the zero at data[4]; two entries give 18 + 5 =
			// 23.
			dataLength = (UInt16)(buf_ptr + 4 + 1);

			header[0] = (byte)(dataLength >> 8);
			header[1] = (byte)(dataLength);
			header[2] = 0x0a;
			header[3] = 0x07;
			byte[] crch = new byte[] { Crc8.ComputeChecksum(header) };
			byte[] data = new byte[dataLength];
			data[0] = 0x02;
			data[1] = 0x12;
			data[2] = 0x07;
			data[3] = 0xFF;
			data[4] = 0x00;

			Array.Copy(buffer, 0, data, 5, buf_ptr);

			byte[] crcd = new byte[] { Crc8.ComputeChecksum(Common.ConcatArrays(data, optionalData)) };
			byte[] packet = Common.ConcatArrays(sync, header, crch, data, optionalData, crcd);
			await Task.Delay(1);
			serialPort.WriteDataBytes(packet);
		}
		/// <summary>
		/// Get LinkTable
		/// </summary>
		/// <param name="deviceId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <param name="serialPort"></param>
		public async static void GetLinkTable(byte[] deviceId,
											  byte startIndex, byte endIndex,
											  SerialPortCommunication serialPort, int time)
		{
			byte[] optionalData = new byte[7];
			optionalData[0] = 0x03;
			Array.Copy(deviceId, 0, optionalData, 1, 4);
			optionalData[5] = 0xFF;
			optionalData[6] = 0x00;
			byte[] getLink = { 0xC5, 0xC0, 0x01, 0xFF, 0xF2, 0x11, 0x00, startIndex, endIndex, 0x00 };
			byte[] data = Common.ConcatArrays(getLink, Reman.SenderStatusData, optionalData);

			byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };
			// Reman.Header is added after the CRC, so the CRC covers only data, sender status and
			// optional data.
			byte[] packet = Common.ConcatArrays(Reman.Header, data, crcd);
			// Waits time milliseconds before writing; control returns to the caller at this await.
			await Task.Delay(time);
			serialPort.WriteDataBytes(packet);

		}

		/// <summary>
		/// Get Parameter
		/// </summary>
		/// <param name="deviceId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <param name="serialPort"></param>
		public async static void GetParameter(byte[] deviceId, UInt16 startIndex, UInt16 endIndex,
											  SerialPortCommunication serialPort, int time)
		{
			// Fixed header: data length 9, optional length 10, precomputed CRC; changing data's
			// size means updating all three.
			byte[] header = { 0x55, 0x00, 0x09, 0x0A, 0x07, 0xAD };
			byte[] optionalData = { deviceId[0], deviceId[1], deviceId[2], deviceId[3], 0x00, 0x00, 0x00, 0x00, 0xFF, 0x00 };
			// Each index is sent high byte first; e.g. 0x0105 goes out as 01 05.
			byte[] data = { 0x02, 0x30, 0x07, 0xFF, (byte)(startIndex >> 8), (byte)startIndex, (byte)(endIndex >> 8), (byte)endIndex, 0x00 };
			byte[] crcd = new byte[] { Crc8.ComputeChecksum(Common.ConcatArrays(data, optionalData)) };
			byte[] packet = Common.ConcatArrays(header, data, optionalData, crcd);
			await Task.Delay(time);
			serialPort.WriteDataBytes(packet);
		}

		/// <summary>
		/// Set learn button
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="serialPort"></param>
		/// <param name="time"></param>
		public async static void SetRemoteLearn(byte[] sourceId, SerialPortCommunication serialPort, int time)
		{
			// Same framing as GetLinkTable; only the command bytes differ.
			byte[] optionalData = new byte[7];
			optionalData[0] = 0x03;
			Array.Copy(sourceId, 0, optionalData, 1, 4);
			optionalData[5] = 0xFF;
			optionalData[6] = 0x00;
			byte[] RemoteData = { 0xC5, 0x80, 0x01, 0x7F, 0xF2, 0x20, 0x00, 0xFF, 0x00, 0x00 };
			byte[] data = Common.ConcatArrays(RemoteData, Reman.SenderStatusData, optionalData);

			byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };
			byte[] packet = Common.ConcatArrays(Reman.Header, data, crcd);
			await Task.Delay(time);
			serialPort.WriteDataBytes(packet);

		}

		/// <summary>
		/// Request metadata of device
		/// </summary>
		/// <param name="sourceId">Source Id</param>
		/// <param name="serialPort">Serial port</param>
		public async static void GetMetadata(byte[] sourceId, SerialPortCommunication serialPort, int time)
		{
			byte[] optionalData = new byte[7];
			optionalData[0] = 0x03;
			Array.Copy(sourceId, 0, optionalData, 1, 4);
			optionalData[5] = 0xFF;
			optionalData[6] = 0x00;
			byte[] RemoteData = { 0xC5, 0x40, 0x00, 0x7F, 0xF2, 0x10, 0x00, 0x00, 0x00, 0x00 };
			byte[] data = Common.ConcatArrays(RemoteData, Reman.SenderStatusData, optionalData);

			byte[] crcd = new byte[] { Crc8.ComputeChecksum(data) };
			byte[] packet = Common.ConcatArrays(Reman.Header, data, crcd);
			await Task.Delay(time);
			serialPort.WriteDataBytes(packet);
		}
	}
}
