/*
 * Computes the reflected CRC-32 with polynomial 0xEDB88320, using a 256-entry table built once for
 * the class.
 */
namespace ElneRex.RemoteData
{
	/// <summary>The standard (IEEE 802.3, zlib) CRC-32 checksum.</summary>
	public class Crc32
	{
		private static readonly uint[] m_Table = BuildTable();

		private static uint[] BuildTable()
		{
			uint[] table = new uint[256];
			for (uint i = 0; i < 256; i++)
			{
				uint entry = i;
				for (int bit = 0; bit < 8; bit++)
				{
					entry = (entry & 1) != 0 ? (entry >> 1) ^ 0xEDB88320u : entry >> 1;
				}
				table[i] = entry;
			}
			return table;
		}

		public uint ComputeChecksum(byte[] bytes)
		{
			// The value is preset to all ones and inverted at the end, so an empty array gives 0.
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes)
			{
				crc = (crc >> 8) ^ m_Table[(crc ^ b) & 0xFF];
			}
			return ~crc;
		}
	}
}
