/*
 * Plain data classes that Reference fills from the JSON sections; field names must match the JSON
 * keys, since Reference.Json reads public fields by name. chapter_ref and location_ref are not
 * read from JSON but linked by Reference after loading.
 */
using System;
using System.Collections.Generic;

namespace Zenmetor.ContractKiller3.Model
{
	public abstract class BaseRef
	{
		public string id;
		public string lid;
	}

	public abstract class TreeNodeRef : BaseRef
	{
	}

	public enum MissionType
	{
		story,
		side,
		pvp
	}

	public class ChapterRef : BaseRef
	{
		public string episode_id;
		public int order;
		public string open_after;
	}

	public class LocationRef : BaseRef
	{
		public float x;
		public float y;
	}

	public class MissionRef : TreeNodeRef
	{
		public bool hidden;
		public bool key;
		public string chapter;
		public string location;
		public MissionType mission_type;
		/// <summary>
		/// Stays -1 when the data omits it.
		/// </summary>
		public int order_number = -1;
		public string shown_after;
		public string hidden_after;
		public string required_weapon;
		/// <summary>
		/// Measured in seconds, since GameRules.GetCooldownLeft adds it with AddSeconds.
		/// </summary>
		public int cooldown;
		public ChapterRef chapter_ref;
		public LocationRef location_ref;
	}

	public class StoryDialogRef : BaseRef
	{
		public enum Placement
		{
			AfterMission
		}

		public string mission;
		public Placement placement;
		public string text;
	}

	public class PVPEventRef : BaseRef
	{
		public DateTime start;
		public DateTime end;
		public List<string> rewards;
	}
}
