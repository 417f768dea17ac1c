/*
 * Plain data describing one unit: identity, level, attribute, skill, stats and spirit text. It has
 * no behavior.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

	[System.Serializable]
	public class UnitDescriptor
	{
		public int unit_id;

		public string name;

		public int level;

		public bool friend;

		public string prefab;

		public ATTRIBUTE_TYPE attribute;

		public int skill_id;

		public int hp;

		public int attack;

		public int defense;

		public int heal;

		public int overlimit;

		public string last_active_at;

		public string public_id;

		public bool flag;

		public string spirit_name;

		public string spirit_description;

		public UnitDescriptor()
		{
			// Defaults give a fixed unit_id and empty strings, so every string field starts
			// non-null.
			this.unit_id = 3001;
			this.name = string.Empty;
			this.prefab = string.Empty;
			this.last_active_at = string.Empty;
			this.public_id = string.Empty;
			this.spirit_name = string.Empty;
			this.spirit_description = string.Empty;
		}
	}
