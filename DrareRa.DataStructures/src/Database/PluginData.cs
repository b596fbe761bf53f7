/*
 * Maps numeric plugin IDs to fixed Bible translation entries, held in one static dictionary, each
 * with a type, a short code and a display name. The lookups go by ID, by display name or by short
 * code. Each lookup answers with a fixed fallback when nothing matches instead of throwing.
 */
using System.Linq;
using System.Collections.Generic;

namespace DrareRa.DataStructures.Database
{

	public class PluginData
	{
		/// <summary>
		/// The constructor takes type, code, name, which is not the order the fields are declared
		/// in.
		/// </summary>
		private struct pluginInfo
		{

			public string Type;
			public string Name;
			public string Code;

			public pluginInfo(string type, string code, string name)
			{
				Type = type;
				Code = code;
				Name = name;
			}
		}

		/// <summary>
		/// Every entry has Type "Bible"; IDs, codes and names are each distinct, so each lookup
		/// finds at most one match.
		/// </summary>
		private static Dictionary<long, pluginInfo> plugins = new Dictionary<long, pluginInfo>()
		{
			{ 6591800142, new pluginInfo("Bible", "KJ21", "21st Century King James Version") },
			{ 7126873518, new pluginInfo("Bible", "AMP", "Amplified Bible") },
			{ 6251824561, new pluginInfo("Bible", "CEB", "Common English Bible") },
			{ 2016350423, new pluginInfo("Bible", "CEV", "Contemporary English Version") },
			{ 1423913393, new pluginInfo("Bible", "ESV", "English Standard Version") },
			{ 3336771909, new pluginInfo("Bible", "ESV-UK", "English Standard Version UK") },
			{ 7658438651, new pluginInfo("Bible", "GNT", "Good News Translation") },
			{ 7533510234, new pluginInfo("Bible", "HCSB", "Holman Christian Standard Bible") },
			{ 5122042756, new pluginInfo("Bible", "NET", "NET Bible") },
			{ 4723991861, new pluginInfo("Bible", "NASB", "New American Standard Bible") },
			{ 7923800424, new pluginInfo("Bible", "NIV", "New International Version") },
			{ 5786335314, new pluginInfo("Bible", "ANIV", "New International Version (Anglicised)") },
			{ 630561097, new pluginInfo("Bible", "NIRV", "New International Reader's Version") },
			{ 7348789369, new pluginInfo("Bible", "NKJV", "New King James Version") },
			{ 5349427517, new pluginInfo("Bible", "NLT", "New Living Translation") },
			{ 8631398262, new pluginInfo("Bible", "NRSV", "New Revised Standard Version") },
			{ 3575387233, new pluginInfo("Bible", "RSV", "Revised Standard Version") },
			{ 6496352332, new pluginInfo("Bible", "MSG", "The Message") },
			{ 6390875075, new pluginInfo("Bible", "SCH2000", "Schlachter 2000") },
			{ 8621753573, new pluginInfo("Bible", "NVI-P", "Nova Versão Internacional") },
			{ 8827671439, new pluginInfo("Bible", "LBLA", "La Biblia de las Americas") },
			{ 6612469512, new pluginInfo("Bible", "NBLH", "Nueva Biblia de los Hispanos") },
			{ 8996902205, new pluginInfo("Bible", "RV60", "Reina-Valera 1960") },
			{ 2065036038, new pluginInfo("Bible", "NTV", "Nueva Traduccion Viviente") },
			{ 2429152184, new pluginInfo("Bible", "NVI-S", "Nueva Versión Internacional") },
		};

		public static string GetPluginName(long id)
		{
			if (plugins.ContainsKey(id))
				return plugins[id].Name;
			// Unknown IDs give "Unknown" here but "UNKNOWN" from GetPluginCode, so callers
			// comparing results must use the matching casing.
			return "Unknown";
		}

		public static string GetPluginCode(long id)
		{
			if (plugins.ContainsKey(id))
				return plugins[id].Code;
			return "UNKNOWN";
		}

		/// <summary>
		/// Searches by the full display name, not the short code, so GetPluginType("NIV") gives
		/// "UNKNOWN" while GetPluginType("New International Version") gives "Bible".
		/// </summary>
		public static string GetPluginType(string name)
		{
			if (plugins.Values.Any(plugin => plugin.Name == name))
				return plugins.Values.First(plugin => plugin.Name == name).Type;
			return "UNKNOWN";
		}

		/// <summary>
		/// Reverse of GetPluginCode: "ESV" yields the ID stored under that code, and an unmatched
		/// code yields 0, which no entry uses as its key.
		/// </summary>
		public static long GetPluginIdFromShortName(string shortName)
		{
			if (plugins.Any(plugin => plugin.Value.Code == shortName))
				return plugins.FirstOrDefault(plugin => plugin.Value.Code == shortName).Key;
			return 0;
		}
	}
}
