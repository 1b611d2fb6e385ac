/*
 * Loads the static game data. For each section named in Kinds, it deserialises every array element
 * into that section's ref type and indexes it by id. It then reads the "config" section as numeric
 * settings and links each mission to its chapter and location objects. Get returns null for a null
 * or unknown id and for an entry of another type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Zenmetor.ContractKiller3.Model
{
	public class Reference
	{
		/// <summary>
		/// These options read public fields and parse enums from their names; GameStart also uses
		/// them for the saved state.
		/// </summary>
		public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

		private static readonly Dictionary<string, Type> Kinds = new Dictionary<string, Type>
		{
			["chapters"] = typeof(ChapterRef), ["locations"] = typeof(LocationRef), ["missions"] = typeof(MissionRef),
			["story_dialogs"] = typeof(StoryDialogRef), ["weapons"] = typeof(PlayerWeaponRef), ["weapon_upgrades"] = typeof(WeaponUpgradeRef),
			["store_items"] = typeof(StoreItemRef), ["mystery_boxes"] = typeof(MysteryBoxRef), ["item_packs"] = typeof(ItemPackRef),
			["iaps"] = typeof(IAPRef), ["pvp_events"] = typeof(PVPEventRef)
		};

		private readonly List<BaseRef> _all = new List<BaseRef>();
		private readonly Dictionary<string, BaseRef> _byId = new Dictionary<string, BaseRef>();
		public readonly Dictionary<string, float> config;

		public Reference(JsonElement data)
		{
			foreach (var kind in Kinds)
			{
				foreach (JsonElement e in data.GetProperty(kind.Key).EnumerateArray())
				{
					BaseRef r = (BaseRef)e.Deserialize(kind.Value, Json);
					_all.Add(r);
					// All sections share one id index, so a later entry with the same id replaces
					// an earlier one in _byId while both stay in _all.
					_byId[r.id] = r;
				}
			}
			config = data.GetProperty("config").Deserialize<Dictionary<string, float>>();
			foreach (MissionRef m in GetAll<MissionRef>())
			{
				// Linking runs after every section is loaded, so section order does not matter; an
				// unknown chapter or location id leaves the link null.
				m.chapter_ref = Get<ChapterRef>(m.chapter);
				m.location_ref = Get<LocationRef>(m.location);
			}
		}

		public T Get<T>(string id) where T : BaseRef
		{
			BaseRef r;
			return id != null && _byId.TryGetValue(id, out r) ? r as T : null;
		}

		public List<T> GetAll<T>() where T : BaseRef
		{
			// Builds a new list on each call, in load order.
			return _all.OfType<T>().ToList();
		}
	}

	public static class RefUtils
	{
		public static float GetFloat(Reference reference, string id)
		{
			float v;
			return reference.config.TryGetValue(id, out v) ? v : 0f;
		}
	}
}
