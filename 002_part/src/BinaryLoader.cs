/*
 * Parses binary server payloads into plain structs, with one get_ method for each response shape.
 * Every getter reads from the buffer it is given, starting at the static offset pointer, and
 * leaves that offset just past the bytes it consumed. Several getters can therefore run one after
 * another over a single buffer, but only in the order the data was written. Clean resets the
 * offset and is needed before a fresh buffer is parsed. A list is a 2-byte count followed by its
 * records. A string is a 2-byte length followed by its data, which counts bytes for ReadString and
 * 2-byte units for ReadUnicode, judging by how far the offset is advanced after each.
 */
using UnityEngine;

public class BinaryLoader {

    /// <summary>
    /// Count of the list currently being read. Every getter that reads a list writes it before
    /// allocating, and the next list overwrites it, so after a call it holds only the count of the
    /// last list read.
    /// </summary>
    static int size;
    /// <summary>
    /// Read offset used by all getters. It is not tied to a particular array, so handing a getter a
    /// new buffer without calling Clean starts the read at wherever the previous parse stopped.
    /// </summary>
    static int pointer = 0;

    /// <summary>
    /// Resets only the offset; size needs no reset because every list read assigns it before use.
    /// Call this before each new buffer, and also after a getter throws partway through, since the
    /// offset is advanced field by field and would otherwise be left inside a record.
    /// </summary>
    public static void Clean() {
        pointer = 0;
    }

    /// <summary>
    /// Filled by get_banner from a 2-byte count followed by that many byte-length strings.
    /// </summary>
    public struct banner_data {
        public string[] banners;
    }
    /// <summary>
    /// Two counted lists stored back to back: campaign entries first, then rewards. There is no
    /// separator, so the reward count is found only by consuming every campaign entry exactly.
    /// </summary>
    public struct bonus_campaign_data {
        public bonus_campaign_struct0[] campaign_bonus;
        public bonus_campaign_struct1[] reward_list;
    }
    /// <summary>
    /// Wire order is three unit-length strings, then the days, pointer and reward_id bytes, then a
    /// byte-length effect string.
    /// </summary>
    public struct bonus_campaign_struct0 {
        public string name;
        public string description;
        public string period;
        public byte days;
        /// <summary>
        /// A per-entry byte, unrelated to the static read offset that shares its name;
        /// get_bonus_campaign fills this field from buffer[pointer++] on the same line.
        /// </summary>
        public byte pointer;
        public byte reward_id;
        public string effect;
    }
    /// <summary>
    /// Record of 1 + 2 + 4 fixed bytes plus a unit-length string. A reward_name of 3 units makes
    /// the record 7 + 2 + 6 = 15 bytes.
    /// </summary>
    public struct bonus_campaign_struct1 {
        public byte type;
        public short id;
        public int amount;
        public string reward_name;
    }
    /// <summary>
    /// A single record with no count prefix in front of it.
    /// </summary>
    public struct bonus_login_data {
        public bonus_login_struct0 login_bonus;
    }
    /// <summary>
    /// Wire order: unit-length name, then the type byte, 2-byte id, 4-byte amount, unit-length
    /// reward_name and byte-length effect.
    /// </summary>
    public struct bonus_login_struct0 {
        public string name;
        public byte type;
        public short id;
        public int amount;
        public string reward_name;
        public string effect;
    }
    /// <summary>
    /// A single record with no count prefix in front of it.
    /// </summary>
    public struct bonus_renzoku_data {
        public bonus_renzoku_struct0 renzoku_bonus;
    }
    /// <summary>
    /// The same opening fields as the login bonus, but ending in two single bytes (days and
    /// remaining) instead of a string.
    /// </summary>
    public struct bonus_renzoku_struct0 {
        public string name;
        public byte type;
        public short id;
        public int amount;
        public string reward_name;
        public byte days;
        public byte remaining;
    }
    /// <summary>
    /// Three single-byte flags followed by a unit-length string, read as one record.
    /// </summary>
    public struct bonus_result_data {
        public byte login_bonus_flag;
        public byte renzoku_bonus_flag;
        public byte campaign_bonus_flag;
        public string mission_name;
    }
    /// <summary>
    /// Two counted lists followed by a fixed 2-byte trailer. Because next is not a list and has no
    /// count, it is read last.
    /// </summary>
    public struct db_flow_data {
        public db_flow_struct0[] stages;
        public db_flow_struct1[] areas;
        public db_flow_struct2 next;
    }
    /// <summary>
    /// 2 bytes per entry, so a list of 4 stages occupies 2 + 4 * 2 = 10 bytes including its count.
    /// </summary>
    public struct db_flow_struct0 {
        public byte total;
        public byte count;
    }
    /// <summary>
    /// Two bytes, a unit-length best_name, then a 2-byte avatar and a 4-byte score. A name of 5
    /// units gives 2 + 12 + 2 + 4 = 20 bytes.
    /// </summary>
    public struct db_flow_struct1 {
        public byte total;
        public byte count;
        public string best_name;
        public short best_avatar;
        public int best_score;
    }
    public struct db_flow_struct2 {
        public byte stage;
        public byte area;
    }
    /// <summary>
    /// Three lists, each with its own count. The first two hold one raw byte per element.
    /// </summary>
    public struct db_matrices_data {
        public byte[] enemy_hp_growth;
        public byte[] enemy_other_growth;
        public db_matrices_struct0[] combo;
    }
    /// <summary>
    /// 3 bytes per entry: a level byte followed by a 2-byte multiplier.
    /// </summary>
    public struct db_matrices_struct0 {
        public byte level;
        public short multiplier;
    }
    /// <summary>
    /// 4 bytes per element after the 2-byte count.
    /// </summary>
    public struct db_quests_data {
        public int[] quest_cleared;
    }
    public struct db_status_data {
        public db_status_struct0 status;
    }
    /// <summary>
    /// A fixed-size record with no strings or counts. Summing 2+4+4+2+2+4+4+4+4+4+2+2 shows
    /// get_db_status consumes exactly 38 bytes.
    /// </summary>
    public struct db_status_struct0 {
        public short level;
        public int exp;
        public int target;
        public short ap_max;
        public short ap;
        public int last_ap_used_at;
        public int jewel;
        public int crystal;
        public int money;
        public int current_set;
        public short friend_count;
        public short friend_slots;
    }
    /// <summary>
    /// Two counted lists: sets first, then units.
    /// </summary>
    public struct db_units_data {
        public db_units_struct0[] sets;
        public db_units_struct1[] units;
    }
    /// <summary>
    /// A fixed 20 bytes per set: a 4-byte id, the order and attribute bytes, then seven 2-byte
    /// shorts.
    /// </summary>
    public struct db_units_struct0 {
        public int id;
        public byte order;
        public byte attribute;
        public short hp;
        public short attack;
        public short defense;
        public short heal;
        public short chara_unit_id;
        public short weapon_unit_id;
        public short spirit_unit_id;
    }
    /// <summary>
    /// Variable-length record: 31 bytes of fixed-width fields, three 2-byte string prefixes, 2
    /// bytes per unit of name and description, and 1 byte per unit of prefab. With lengths 4, 10
    /// and 6 that is 37 + 8 + 20 + 6 = 71 bytes.
    /// </summary>
    public struct db_units_struct1 {
        public int id;
        public short unit_id;
        public byte type;
        public byte level;
        public byte level_max;
        public int exp;
        public int target;
        public string name;
        public string description;
        public string prefab;
        public byte weapon_type;
        public byte attribute;
        public byte skill_id;
        public short hp;
        public short attack;
        public short defense;
        public short heal;
        public byte overlimit;
        public byte overlimit_count;
        public byte skill_level;
    }
    public struct db_user_data {
        public db_user_struct0 user;
    }
    /// <summary>
    /// inherit_id and invite_id are byte-length strings, while name is unit-length. The two kinds
    /// advance the offset differently, so swapping readers would misalign every later field.
    /// </summary>
    public struct db_user_struct0 {
        public string inherit_id;
        public string name;
        public short avatar;
        public byte activated;
        public byte registered;
        public byte tutorial;
        public byte invited;
        public string invite_id;
    }
    /// <summary>
    /// Three counted lists of 2-byte values, read in declaration order.
    /// </summary>
    public struct encyclopedia_data {
        public short[] characters;
        public short[] weapons;
        public short[] spirits;
    }
    /// <summary>
    /// A counted list of fixed 10-byte records (five shorts), followed by a counted list of
    /// unit-length strings.
    /// </summary>
    public struct equip_simulate_data {
        public equip_simulate_struct0[] simulation;
        public string[] learned;
    }
    public struct equip_simulate_struct0 {
        public short cost;
        public short next;
        public short hp;
        public short attack;
        public short heal;
    }
    /// <summary>
    /// Marked serializable, as is its element struct below, so Unity's serializer can process it;
    /// the other structs here lack the attribute.
    /// </summary>
    [System.Serializable]
    public struct equip_wordlist_data {
        public equip_wordlist_struct0[] wordlist;
    }
    /// <summary>
    /// Wire order: lv byte, two unit-length strings, target byte, 2-byte effect, byte-length param,
    /// and a unit-length description.
    /// </summary>
    [System.Serializable]
    public struct equip_wordlist_struct0 {
        public byte lv;
        public string key;
        public string word;
        public byte target;
        public short effect;
        public string param;
        public string description;
    }
    public struct event_getlist_data {
        public event_getlist_struct0[] events;
    }
    /// <summary>
    /// Two shorts, then a unit-length stage_name and two byte-length strings.
    /// </summary>
    public struct event_getlist_struct0 {
        public short id;
        public short stage_id;
        public string stage_name;
        public string load;
        public string opening;
    }
    public struct friend_getlist_data {
        public friend_getlist_struct0[] friends;
    }
    /// <summary>
    /// last_active_at is a unit-length string, not a number. The record ends with three single-byte
    /// fields.
    /// </summary>
    public struct friend_getlist_struct0 {
        public string public_id;
        public string name;
        public byte level;
        public string last_active_at;
        public short avatar;
        public byte ticket_available;
        public byte pending;
        public byte attribute_spirit;
    }
    public struct friend_invited_data {
        public friend_invited_struct0 reward;
    }
    /// <summary>
    /// A single record with no count: type byte, 2-byte id, 4-byte amount, unit-length name.
    /// </summary>
    public struct friend_invited_struct0 {
        public byte type;
        public short id;
        public int amount;
        public string name;
    }
    /// <summary>
    /// The mission record is read first, then the remaining fields in declaration order. The
    /// unit-length ext string sits between the cleared and clear_flag bytes.
    /// </summary>
    public struct friend_mission_data {
        public friend_mission_struct0 mission;
        public int target;
        public int current;
        public int mine;
        public byte cleared;
        public string ext;
        public byte clear_flag;
        public int limit;
    }
    public struct friend_mission_struct0 {
        public string name;
        public byte reward_type;
        public short reward_id;
        public int reward_amount;
    }
    /// <summary>
    /// friends and candidates have field-for-field identical layouts, and get_friend_pickup reads
    /// them with two loops that are the same apart from their target array.
    /// </summary>
    public struct friend_pickup_data {
        public friend_pickup_struct0[] friends;
        public friend_pickup_struct1[] candidates;
    }
    public struct friend_pickup_struct0 {
        public string public_id;
        public string name;
        public byte level;
        public string last_active_at;
        public short avatar;
        public string prefab;
        public byte attribute;
        public byte skill_id;
        public short hp;
        public short attack;
        public short defense;
        public short heal;
        public byte overlimit;
        public byte flag;
        public string spirit_name;
        public string spirit_description;
    }
    public struct friend_pickup_struct1 {
        public string public_id;
        public string name;
        public byte level;
        public string last_active_at;
        public short avatar;
        public string prefab;
        public byte attribute;
        public byte skill_id;
        public short hp;
        public short attack;
        public short defense;
        public short heal;
        public byte overlimit;
        public byte flag;
        public string spirit_name;
        public string spirit_description;
    }
    public struct friend_search_data {
        public friend_search_struct0 result;
    }
    /// <summary>
    /// One record with no count, laid out like a friend_getlist entry but without ticket_available.
    /// </summary>
    public struct friend_search_struct0 {
        public string public_id;
        public string name;
        public byte level;
        public string last_active_at;
        public short avatar;
        public byte pending;
        public byte attribute_spirit;
    }
    /// <summary>
    /// A fixed 18-byte record: maintenance flag byte and error byte, one 4-byte int, two 2-byte
    /// shorts, then two 4-byte ints.
    /// </summary>
    public struct header_data {
        public header_struct0 maintenance;
        public byte error;
        public int server_time;
        public short present_count;
        public short request_count;
        public int flags;
        public int pack_update_time;
    }
    /// <summary>
    /// Holds only the first byte of the header.
    /// </summary>
    public struct header_struct0 {
        public byte flag;
    }
    public struct help_index_data {
        public help_index_struct0[] titles;
    }
    /// <summary>
    /// 2-byte id followed by a unit-length name.
    /// </summary>
    public struct help_index_struct0 {
        public short id;
        public string name;
    }
    public struct help_page_data {
        public help_page_struct0[] contents;
    }
    /// <summary>
    /// 2-byte id followed by two unit-length strings.
    /// </summary>
    public struct help_page_struct0 {
        public short id;
        public string name;
        public string content;
    }
    /// <summary>
    /// A single 4-byte int, so get_inherit_init advances the offset by 4.
    /// </summary>
    public struct inherit_init_data {
        public int expire_at;
    }
    /// <summary>
    /// Alternates strings and bytes: unit-length name, registered byte, byte-length inherit_id,
    /// tutorial byte, byte-length public_id.
    /// </summary>
    public struct init_data {
        public string name;
        public byte registered;
        public string inherit_id;
        public byte tutorial;
        public string public_id;
    }
    /// <summary>
    /// A fixed 5 bytes: one byte followed by two shorts.
    /// </summary>
    public struct lottery_result_data {
        public byte result;
        public short unit;
        public short unit_id;
    }
    public struct maintenance_data {
        public maintenance_struct0 maintenance;
    }
    /// <summary>
    /// A fixed 8 bytes: two 4-byte ints.
    /// </summary>
    public struct maintenance_struct0 {
        public int started_at;
        public int finished_at;
    }
    public struct notification_history_data {
        public notification_history_struct0[] news;
    }
    /// <summary>
    /// Record of 4 + (2 + 2n) + 4 + 1 bytes for a title of n units. A title of 10 units gives 31
    /// bytes.
    /// </summary>
    public struct notification_history_struct0 {
        public int id;
        public string title;
        public int displayed_at;
        public byte type;
    }
    /// <summary>
    /// Two counted lists. The news entries use the same layout as notification_history.
    /// </summary>
    public struct notification_index_data {
        public notification_index_struct0[] news;
        public notification_index_struct1[] banners;
    }
    public struct notification_index_struct0 {
        public int id;
        public string title;
        public int displayed_at;
        public byte type;
    }
    /// <summary>
    /// Two byte-length strings per banner.
    /// </summary>
    public struct notification_index_struct1 {
        public string image_url;
        public string link_url;
    }
    /// <summary>
    /// A head with no count (a type byte and a title), then three counted lists in declaration
    /// order.
    /// </summary>
    public struct notification_script_data {
        public notification_script_struct0 notification;
        public notification_script_struct1[] string_list;
        public notification_script_struct2[] image_list;
        public notification_script_struct3[] script;
    }
    public struct notification_script_struct0 {
        public byte type;
        public string title;
    }
    /// <summary>
    /// size occupies a single byte on the wire and is turned into a float by ReadPackedFloat; color
    /// and link are byte-length strings.
    /// </summary>
    public struct notification_script_struct1 {
        public string content;
        public float size;
        public string color;
        public string link;
    }
    /// <summary>
    /// Byte-length url, two shorts, then a byte-length link.
    /// </summary>
    public struct notification_script_struct2 {
        public string url;
        public short w;
        public short h;
        public string link;
    }
    /// <summary>
    /// 2 bytes per step: a type byte and an id byte.
    /// </summary>
    public struct notification_script_struct3 {
        public byte type;
        public byte id;
    }
    /// <summary>
    /// Three counted lists: 8-byte records, plain 2-byte values, and 4-byte records.
    /// </summary>
    public struct overlimit_data {
        public overlimit_struct0[] overlimit;
        public short[] converted;
        public overlimit_struct1[] newunit;
    }
    public struct overlimit_struct0 {
        public short id;
        public short before;
        public short after;
        public short overlimit;
    }
    public struct overlimit_struct1 {
        public short id;
        public short level;
    }
    /// <summary>
    /// Two single-byte flags, then a counted list of 4-byte ids.
    /// </summary>
    public struct present_accept_data {
        public byte unit_limit_reached;
        public byte ticket_limit_reached;
        public int[] accepted_ids;
    }
    public struct present_getlist_data {
        public present_getlist_struct0[] presents;
    }
    /// <summary>
    /// Record of 25 bytes plus 2 per unit of message and name. With a 10-unit message and a 4-unit
    /// name that is 25 + 20 + 8 = 53 bytes.
    /// </summary>
    public struct present_getlist_struct0 {
        public int id;
        public int sender_uid;
        public byte type;
        public short content_id;
        public int content_amount;
        public short content_level;
        public string message;
        public string name;
        public int created_at;
    }
    /// <summary>
    /// A reward record and three growth bytes, neither counted, followed by two counted lists:
    /// 2-byte drops, then 1-byte newflag entries.
    /// </summary>
    public struct quest_clear_data {
        public quest_clear_struct0 reward;
        public quest_clear_struct1 user_growth;
        public short[] drops;
        public byte[] newflag;
    }
    public struct quest_clear_struct0 {
        public byte reward_type;
        public short reward_id;
        public int reward_amount;
        public string reward_name;
    }
    public struct quest_clear_struct1 {
        public byte before;
        public byte after;
        public byte levelup;
    }
    /// <summary>
    /// The same 3 growth bytes as quest_clear, with nothing else.
    /// </summary>
    public struct quest_fail_data {
        public quest_fail_struct0 user_growth;
    }
    public struct quest_fail_struct0 {
        public byte before;
        public byte after;
        public byte levelup;
    }
    public struct quest_score_data {
        public int[] scores;
    }
    /// <summary>
    /// best is a single record with no count; friends is a counted list of records with the same
    /// layout.
    /// </summary>
    public struct quest_scores_data {
        public quest_scores_struct0 best;
        public quest_scores_struct1[] friends;
    }
    public struct quest_scores_struct0 {
        public int highscore;
        public string name;
        public short avatar;
    }
    public struct quest_scores_struct1 {
        public int highscore;
        public string name;
        public short avatar;
    }
    /// <summary>
    /// A unit-length string followed by a counted list of single bytes.
    /// </summary>
    public struct quest_start_data {
        public string special;
        public byte[] items;
    }
    public struct serial_generate_data {
        public string serial;
    }
    public struct serial_getlist_data {
        public serial_getlist_struct0[] campaigns;
    }
    public struct serial_getlist_struct0 {
        public short id;
        public string banner;
    }
    /// <summary>
    /// A result byte, then a counted list with the same record layout as bonus_campaign_struct1.
    /// </summary>
    public struct serial_used_data {
        public byte result;
        public serial_used_struct0[] presents;
    }
    public struct serial_used_struct0 {
        public byte type;
        public short id;
        public int amount;
        public string name;
    }
    public struct session_data {
        public string key;
    }
    public struct shop_list_data {
        public shop_list_struct0[] products;
    }
    /// <summary>
    /// Record of 18 bytes plus 2 per description unit: int, byte, short, int, int, string, then the
    /// available byte.
    /// </summary>
    public struct shop_list_struct0 {
        public int id;
        public byte product_type;
        public short product_id;
        public int product_amount;
        public int price;
        public string description;
        public byte available;
    }
    public struct story_data {
        public story_struct0[] episodes;
    }
    /// <summary>
    /// title is unit-length while story is byte-length, so the two strings in one record advance
    /// the offset differently.
    /// </summary>
    public struct story_struct0 {
        public byte episode;
        public string title;
        public string story;
    }
    /// <summary>
    /// A single byte.
    /// </summary>
    public struct success_data {
        public byte success;
    }

    /// <summary>
    /// Reads a counted list of byte-length strings. A count of zero gives an empty array and leaves
    /// the offset just past the 2-byte count.
    /// </summary>
    public static banner_data get_banner(byte[] buffer) {
        banner_data result;
        result = new banner_data();
        // The count comes back as a short. A negative value would make the array creation below
        // throw OverflowException after the offset has already moved.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.banners = new string[size];
        for (int i = 0; i < size; ++i) {
            result.banners[i] = CUtils.ReadString(buffer, pointer);
            // Skips the 2-byte length and the string's bytes: a length of 5 at offset 10 moves the
            // offset to 17. The length is read again from the buffer, so the skip depends only on
            // the prefix and not on the string ReadString returned.
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads the campaign list and then the reward list. The second count is read from wherever the
    /// first loop stopped.
    /// </summary>
    public static bonus_campaign_data get_bonus_campaign(byte[] buffer) {
        bonus_campaign_data result;
        result = new bonus_campaign_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.campaign_bonus = new bonus_campaign_struct0[size];
        for (int i = 0; i < size; ++i) {
            // Array elements of struct type are variables, so their fields can be set in place.
            // Copying an element into a local first would fill the copy and leave the array
            // default.
            result.campaign_bonus[i].name = CUtils.ReadUnicode(buffer, pointer);
            // Unit-length strings skip twice the length plus the prefix: a length of 5 at offset
            // 10 moves the offset to 22.
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.campaign_bonus[i].description = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.campaign_bonus[i].period = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.campaign_bonus[i].days = buffer[pointer++];
            // The left side is the entry's field; the right side reads at the static offset and
            // then increments it.
            result.campaign_bonus[i].pointer = buffer[pointer++];
            result.campaign_bonus[i].reward_id = buffer[pointer++];
            // effect is a byte-length string, unlike the three strings above it, so it skips
            // length + 2 rather than length * 2 + 2.
            result.campaign_bonus[i].effect = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        // This count sits immediately after the last campaign entry. Any change to how many bytes
        // a campaign entry consumes shifts this read.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.reward_list = new bonus_campaign_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.reward_list[i].type = buffer[pointer++];
            result.reward_list[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.reward_list[i].amount = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.reward_list[i].reward_name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads one record with no count. result is a local struct, so its nested struct field can be
    /// assigned member by member.
    /// </summary>
    public static bonus_login_data get_bonus_login(byte[] buffer) {
        bonus_login_data result;
        result = new bonus_login_data();
        result.login_bonus.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.login_bonus.type = buffer[pointer++];
        result.login_bonus.id = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.login_bonus.amount = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.login_bonus.reward_name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.login_bonus.effect = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        return result;
    }
    /// <summary>
    /// Reads one record with no count, ending with two single bytes.
    /// </summary>
    public static bonus_renzoku_data get_bonus_renzoku(byte[] buffer) {
        bonus_renzoku_data result;
        result = new bonus_renzoku_data();
        result.renzoku_bonus.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.renzoku_bonus.type = buffer[pointer++];
        result.renzoku_bonus.id = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.renzoku_bonus.amount = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.renzoku_bonus.reward_name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.renzoku_bonus.days = buffer[pointer++];
        result.renzoku_bonus.remaining = buffer[pointer++];
        return result;
    }
    /// <summary>
    /// Reads three flag bytes and one unit-length string, consuming 3 + 2 + 2n bytes.
    /// </summary>
    public static bonus_result_data get_bonus_result(byte[] buffer) {
        bonus_result_data result;
        result = new bonus_result_data();
        result.login_bonus_flag = buffer[pointer++];
        result.renzoku_bonus_flag = buffer[pointer++];
        result.campaign_bonus_flag = buffer[pointer++];
        result.mission_name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        return result;
    }
    /// <summary>
    /// Reads the stage list, the area list, then the two trailer bytes, in that order.
    /// </summary>
    public static db_flow_data get_db_flow(byte[] buffer) {
        db_flow_data result;
        result = new db_flow_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.stages = new db_flow_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.stages[i].total = buffer[pointer++];
            result.stages[i].count = buffer[pointer++];
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.areas = new db_flow_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.areas[i].total = buffer[pointer++];
            result.areas[i].count = buffer[pointer++];
            result.areas[i].best_name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.areas[i].best_avatar = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.areas[i].best_score = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
        }
        // The trailer has no count and follows the last area entry. With zero stages and zero
        // areas it starts 4 bytes after the starting offset.
        result.next.stage = buffer[pointer++];
        result.next.area = buffer[pointer++];
        return result;
    }
    /// <summary>
    /// Reads three lists in sequence. Each one reassigns size before allocating its array.
    /// </summary>
    public static db_matrices_data get_db_matrices(byte[] buffer) {
        db_matrices_data result;
        result = new db_matrices_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.enemy_hp_growth = new byte[size];
        for (int i = 0; i < size; ++i) {
            result.enemy_hp_growth[i] = buffer[pointer++];
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.enemy_other_growth = new byte[size];
        for (int i = 0; i < size; ++i) {
            result.enemy_other_growth[i] = buffer[pointer++];
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.combo = new db_matrices_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.combo[i].level = buffer[pointer++];
            result.combo[i].multiplier = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        return result;
    }
    /// <summary>
    /// Reads a counted list of 4-byte ints, so n entries consume 2 + 4n bytes.
    /// </summary>
    public static db_quests_data get_db_quests(byte[] buffer) {
        db_quests_data result;
        result = new db_quests_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.quest_cleared = new int[size];
        for (int i = 0; i < size; ++i) {
            result.quest_cleared[i] = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
        }
        return result;
    }
    /// <summary>
    /// Reads a fixed 38-byte record field by field. The statement order here is the wire order.
    /// </summary>
    public static db_status_data get_db_status(byte[] buffer) {
        db_status_data result;
        result = new db_status_data();
        result.status.level = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.status.exp = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.target = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.ap_max = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.status.ap = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.status.last_ap_used_at = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.jewel = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.crystal = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.money = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.current_set = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.status.friend_count = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.status.friend_slots = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        return result;
    }
    /// <summary>
    /// Reads sets, whose records are fixed at 20 bytes, then units, whose records vary with three
    /// string lengths.
    /// </summary>
    public static db_units_data get_db_units(byte[] buffer) {
        db_units_data result;
        result = new db_units_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.sets = new db_units_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.sets[i].id = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.sets[i].order = buffer[pointer++];
            result.sets[i].attribute = buffer[pointer++];
            result.sets[i].hp = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.sets[i].attack = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.sets[i].defense = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.sets[i].heal = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.sets[i].chara_unit_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.sets[i].weapon_unit_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.sets[i].spirit_unit_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.units = new db_units_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.units[i].id = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.units[i].unit_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.units[i].type = buffer[pointer++];
            result.units[i].level = buffer[pointer++];
            result.units[i].level_max = buffer[pointer++];
            result.units[i].exp = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.units[i].target = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.units[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.units[i].description = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            // prefab is byte-length between two unit-length strings, so it skips length + 2.
            result.units[i].prefab = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.units[i].weapon_type = buffer[pointer++];
            result.units[i].attribute = buffer[pointer++];
            result.units[i].skill_id = buffer[pointer++];
            result.units[i].hp = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.units[i].attack = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.units[i].defense = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.units[i].heal = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.units[i].overlimit = buffer[pointer++];
            result.units[i].overlimit_count = buffer[pointer++];
            result.units[i].skill_level = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads one user record mixing byte-length and unit-length strings around five fixed fields.
    /// </summary>
    public static db_user_data get_db_user(byte[] buffer) {
        db_user_data result;
        result = new db_user_data();
        result.user.inherit_id = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        result.user.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.user.avatar = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.user.activated = buffer[pointer++];
        result.user.registered = buffer[pointer++];
        result.user.tutorial = buffer[pointer++];
        result.user.invited = buffer[pointer++];
        result.user.invite_id = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        return result;
    }
    /// <summary>
    /// Reads three counted lists of shorts. Three empty lists consume 6 bytes in total.
    /// </summary>
    public static encyclopedia_data get_encyclopedia(byte[] buffer) {
        encyclopedia_data result;
        result = new encyclopedia_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.characters = new short[size];
        for (int i = 0; i < size; ++i) {
            result.characters[i] = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.weapons = new short[size];
        for (int i = 0; i < size; ++i) {
            result.weapons[i] = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.spirits = new short[size];
        for (int i = 0; i < size; ++i) {
            result.spirits[i] = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        return result;
    }
    /// <summary>
    /// Reads a list of five-short records, then a list of unit-length strings.
    /// </summary>
    public static equip_simulate_data get_equip_simulate(byte[] buffer) {
        equip_simulate_data result;
        result = new equip_simulate_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.simulation = new equip_simulate_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.simulation[i].cost = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.simulation[i].next = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.simulation[i].hp = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.simulation[i].attack = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.simulation[i].heal = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.learned = new string[size];
        for (int i = 0; i < size; ++i) {
            result.learned[i] = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads wordlist entries whose strings use both length kinds; param is the only byte-length
    /// one.
    /// </summary>
    public static equip_wordlist_data get_equip_wordlist(byte[] buffer) {
        equip_wordlist_data result;
        result = new equip_wordlist_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.wordlist = new equip_wordlist_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.wordlist[i].lv = buffer[pointer++];
            result.wordlist[i].key = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.wordlist[i].word = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.wordlist[i].target = buffer[pointer++];
            result.wordlist[i].effect = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.wordlist[i].param = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.wordlist[i].description = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads events made of two shorts, a unit-length stage name and two byte-length strings.
    /// </summary>
    public static event_getlist_data get_event_getlist(byte[] buffer) {
        event_getlist_data result;
        result = new event_getlist_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.events = new event_getlist_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.events[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.events[i].stage_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.events[i].stage_name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.events[i].load = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.events[i].opening = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads friend entries. public_id is byte-length and name is unit-length, as in the other
    /// friend getters.
    /// </summary>
    public static friend_getlist_data get_friend_getlist(byte[] buffer) {
        friend_getlist_data result;
        result = new friend_getlist_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.friends = new friend_getlist_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.friends[i].public_id = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.friends[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.friends[i].level = buffer[pointer++];
            result.friends[i].last_active_at = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.friends[i].avatar = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.friends[i].ticket_available = buffer[pointer++];
            result.friends[i].pending = buffer[pointer++];
            result.friends[i].attribute_spirit = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads one reward record of 7 fixed bytes plus a unit-length name.
    /// </summary>
    public static friend_invited_data get_friend_invited(byte[] buffer) {
        friend_invited_data result;
        result = new friend_invited_data();
        result.reward.type = buffer[pointer++];
        result.reward.id = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.reward.amount = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.reward.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        return result;
    }
    /// <summary>
    /// Reads the mission record, then the top-level fields, which follow it with no count or
    /// separator.
    /// </summary>
    public static friend_mission_data get_friend_mission(byte[] buffer) {
        friend_mission_data result;
        result = new friend_mission_data();
        result.mission.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.mission.reward_type = buffer[pointer++];
        result.mission.reward_id = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.mission.reward_amount = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.target = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.current = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.mine = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.cleared = buffer[pointer++];
        // ext is unit-length; the clear_flag byte and the 4-byte limit are read after it.
        result.ext = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.clear_flag = buffer[pointer++];
        result.limit = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        return result;
    }
    /// <summary>
    /// Reads two lists that share one record layout. Each loop reads all sixteen fields in the same
    /// order.
    /// </summary>
    public static friend_pickup_data get_friend_pickup(byte[] buffer) {
        friend_pickup_data result;
        result = new friend_pickup_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.friends = new friend_pickup_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.friends[i].public_id = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.friends[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.friends[i].level = buffer[pointer++];
            result.friends[i].last_active_at = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.friends[i].avatar = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.friends[i].prefab = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.friends[i].attribute = buffer[pointer++];
            result.friends[i].skill_id = buffer[pointer++];
            result.friends[i].hp = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.friends[i].attack = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.friends[i].defense = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.friends[i].heal = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.friends[i].overlimit = buffer[pointer++];
            result.friends[i].flag = buffer[pointer++];
            result.friends[i].spirit_name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.friends[i].spirit_description = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        // The candidate count starts right after the last friend entry.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.candidates = new friend_pickup_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.candidates[i].public_id = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.candidates[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.candidates[i].level = buffer[pointer++];
            result.candidates[i].last_active_at = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.candidates[i].avatar = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.candidates[i].prefab = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.candidates[i].attribute = buffer[pointer++];
            result.candidates[i].skill_id = buffer[pointer++];
            result.candidates[i].hp = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.candidates[i].attack = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.candidates[i].defense = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.candidates[i].heal = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.candidates[i].overlimit = buffer[pointer++];
            result.candidates[i].flag = buffer[pointer++];
            result.candidates[i].spirit_name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.candidates[i].spirit_description = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads a single record with no count, ending with two bytes.
    /// </summary>
    public static friend_search_data get_friend_search(byte[] buffer) {
        friend_search_data result;
        result = new friend_search_data();
        result.result.public_id = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        result.result.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.result.level = buffer[pointer++];
        result.result.last_active_at = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.result.avatar = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.result.pending = buffer[pointer++];
        result.result.attribute_spirit = buffer[pointer++];
        return result;
    }
    /// <summary>
    /// Reads a fixed 18 bytes and leaves the offset just past them, so a getter for any section
    /// that follows can run next without Clean.
    /// </summary>
    public static header_data get_header(byte[] buffer) {
        header_data result;
        result = new header_data();
        result.maintenance.flag = buffer[pointer++];
        result.error = buffer[pointer++];
        result.server_time = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.present_count = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.request_count = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.flags = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.pack_update_time = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        return result;
    }
    /// <summary>
    /// Reads id/name pairs: a 2-byte id and a unit-length name each.
    /// </summary>
    public static help_index_data get_help_index(byte[] buffer) {
        help_index_data result;
        result = new help_index_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.titles = new help_index_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.titles[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.titles[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads entries of a 2-byte id followed by two unit-length strings.
    /// </summary>
    public static help_page_data get_help_page(byte[] buffer) {
        help_page_data result;
        result = new help_page_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.contents = new help_page_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.contents[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.contents[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.contents[i].content = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads one 4-byte int.
    /// </summary>
    public static inherit_init_data get_inherit_init(byte[] buffer) {
        inherit_init_data result;
        result = new inherit_init_data();
        result.expire_at = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        return result;
    }
    /// <summary>
    /// Reads five fields of one record, with no count.
    /// </summary>
    public static init_data get_init(byte[] buffer) {
        init_data result;
        result = new init_data();
        result.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.registered = buffer[pointer++];
        result.inherit_id = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        result.tutorial = buffer[pointer++];
        result.public_id = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        return result;
    }
    /// <summary>
    /// Reads a fixed 5 bytes.
    /// </summary>
    public static lottery_result_data get_lottery_result(byte[] buffer) {
        lottery_result_data result;
        result = new lottery_result_data();
        result.result = buffer[pointer++];
        result.unit = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.unit_id = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        return result;
    }
    /// <summary>
    /// Reads a fixed 8 bytes.
    /// </summary>
    public static maintenance_data get_maintenance(byte[] buffer) {
        maintenance_data result;
        result = new maintenance_data();
        result.maintenance.started_at = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.maintenance.finished_at = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        return result;
    }
    /// <summary>
    /// Reads news entries of 9 fixed bytes plus a unit-length title.
    /// </summary>
    public static notification_history_data get_notification_history(byte[] buffer) {
        notification_history_data result;
        result = new notification_history_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.news = new notification_history_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.news[i].id = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.news[i].title = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.news[i].displayed_at = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.news[i].type = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads news entries laid out as in get_notification_history, followed by a list of
    /// byte-length string pairs.
    /// </summary>
    public static notification_index_data get_notification_index(byte[] buffer) {
        notification_index_data result;
        result = new notification_index_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.news = new notification_index_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.news[i].id = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.news[i].title = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.news[i].displayed_at = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.news[i].type = buffer[pointer++];
        }
        // The banner count follows the last news entry.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.banners = new notification_index_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.banners[i].image_url = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.banners[i].link_url = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads the type byte and title, then three counted lists in turn.
    /// </summary>
    public static notification_script_data get_notification_script(byte[] buffer) {
        notification_script_data result;
        result = new notification_script_data();
        result.notification.type = buffer[pointer++];
        result.notification.title = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.string_list = new notification_script_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.string_list[i].content = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            // The post-increment hands ReadPackedFloat the current offset and then moves it by
            // exactly one, so the packed value takes one byte on the wire.
            result.string_list[i].size = CUtils.ReadPackedFloat(buffer, pointer++);
            result.string_list[i].color = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.string_list[i].link = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        // The image count begins right after the last string entry's link.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.image_list = new notification_script_struct2[size];
        for (int i = 0; i < size; ++i) {
            result.image_list[i].url = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
            result.image_list[i].w = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.image_list[i].h = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.image_list[i].link = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        // Script steps are two raw bytes each, so n steps consume 2 + 2n bytes.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.script = new notification_script_struct3[size];
        for (int i = 0; i < size; ++i) {
            result.script[i].type = buffer[pointer++];
            result.script[i].id = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads three lists whose records are 8, 2 and 4 bytes wide.
    /// </summary>
    public static overlimit_data get_overlimit(byte[] buffer) {
        overlimit_data result;
        result = new overlimit_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.overlimit = new overlimit_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.overlimit[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.overlimit[i].before = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.overlimit[i].after = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.overlimit[i].overlimit = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.converted = new short[size];
        for (int i = 0; i < size; ++i) {
            result.converted[i] = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.newunit = new overlimit_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.newunit[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.newunit[i].level = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        return result;
    }
    /// <summary>
    /// Reads two flag bytes before the count of accepted ids.
    /// </summary>
    public static present_accept_data get_present_accept(byte[] buffer) {
        present_accept_data result;
        result = new present_accept_data();
        result.unit_limit_reached = buffer[pointer++];
        result.ticket_limit_reached = buffer[pointer++];
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.accepted_ids = new int[size];
        for (int i = 0; i < size; ++i) {
            result.accepted_ids[i] = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
        }
        return result;
    }
    /// <summary>
    /// Reads present records with six fixed-width fields, two unit-length strings, then a 4-byte
    /// created_at.
    /// </summary>
    public static present_getlist_data get_present_getlist(byte[] buffer) {
        present_getlist_data result;
        result = new present_getlist_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.presents = new present_getlist_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.presents[i].id = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.presents[i].sender_uid = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.presents[i].type = buffer[pointer++];
            result.presents[i].content_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.presents[i].content_amount = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.presents[i].content_level = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.presents[i].message = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.presents[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.presents[i].created_at = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
        }
        return result;
    }
    /// <summary>
    /// Reads the reward record and three growth bytes, which are not counted, then the drops and
    /// newflag lists.
    /// </summary>
    public static quest_clear_data get_quest_clear(byte[] buffer) {
        quest_clear_data result;
        result = new quest_clear_data();
        result.reward.reward_type = buffer[pointer++];
        result.reward.reward_id = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.reward.reward_amount = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.reward.reward_name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.user_growth.before = buffer[pointer++];
        result.user_growth.after = buffer[pointer++];
        result.user_growth.levelup = buffer[pointer++];
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.drops = new short[size];
        for (int i = 0; i < size; ++i) {
            result.drops[i] = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        // newflag holds one byte per element, unlike drops above it, which holds two.
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.newflag = new byte[size];
        for (int i = 0; i < size; ++i) {
            result.newflag[i] = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads a fixed 3 bytes.
    /// </summary>
    public static quest_fail_data get_quest_fail(byte[] buffer) {
        quest_fail_data result;
        result = new quest_fail_data();
        result.user_growth.before = buffer[pointer++];
        result.user_growth.after = buffer[pointer++];
        result.user_growth.levelup = buffer[pointer++];
        return result;
    }
    /// <summary>
    /// Reads a counted list of 4-byte ints.
    /// </summary>
    public static quest_score_data get_quest_score(byte[] buffer) {
        quest_score_data result;
        result = new quest_score_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.scores = new int[size];
        for (int i = 0; i < size; ++i) {
            result.scores[i] = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
        }
        return result;
    }
    /// <summary>
    /// Reads the single best record, then the friends list, whose count follows the best avatar
    /// directly.
    /// </summary>
    public static quest_scores_data get_quest_scores(byte[] buffer) {
        quest_scores_data result;
        result = new quest_scores_data();
        result.best.highscore = CUtils.ReadInt(buffer, pointer);
        pointer += 4;
        result.best.name = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        result.best.avatar = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.friends = new quest_scores_struct1[size];
        for (int i = 0; i < size; ++i) {
            result.friends[i].highscore = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.friends[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.friends[i].avatar = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
        }
        return result;
    }
    /// <summary>
    /// Reads a unit-length string, then a counted list of single bytes.
    /// </summary>
    public static quest_start_data get_quest_start(byte[] buffer) {
        quest_start_data result;
        result = new quest_start_data();
        result.special = CUtils.ReadUnicode(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.items = new byte[size];
        for (int i = 0; i < size; ++i) {
            result.items[i] = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads one byte-length string.
    /// </summary>
    public static serial_generate_data get_serial_generate(byte[] buffer) {
        serial_generate_data result;
        result = new serial_generate_data();
        result.serial = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        return result;
    }
    /// <summary>
    /// Reads entries of a 2-byte id and a byte-length banner.
    /// </summary>
    public static serial_getlist_data get_serial_getlist(byte[] buffer) {
        serial_getlist_data result;
        result = new serial_getlist_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.campaigns = new serial_getlist_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.campaigns[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.campaigns[i].banner = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads the result byte, then a counted list of 7 fixed bytes plus a unit-length name.
    /// </summary>
    public static serial_used_data get_serial_used(byte[] buffer) {
        serial_used_data result;
        result = new serial_used_data();
        result.result = buffer[pointer++];
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.presents = new serial_used_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.presents[i].type = buffer[pointer++];
            result.presents[i].id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.presents[i].amount = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.presents[i].name = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads one byte-length string.
    /// </summary>
    public static session_data get_session(byte[] buffer) {
        session_data result;
        result = new session_data();
        result.key = CUtils.ReadString(buffer, pointer);
        pointer += CUtils.ReadShort(buffer, pointer) + 2;
        return result;
    }
    /// <summary>
    /// Reads product records that end with a single available byte placed after the description.
    /// </summary>
    public static shop_list_data get_shop_list(byte[] buffer) {
        shop_list_data result;
        result = new shop_list_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.products = new shop_list_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.products[i].id = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.products[i].product_type = buffer[pointer++];
            result.products[i].product_id = CUtils.ReadShort(buffer, pointer);
            pointer += 2;
            result.products[i].product_amount = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.products[i].price = CUtils.ReadInt(buffer, pointer);
            pointer += 4;
            result.products[i].description = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.products[i].available = buffer[pointer++];
        }
        return result;
    }
    /// <summary>
    /// Reads episodes whose title is unit-length and whose story is byte-length.
    /// </summary>
    public static story_data get_story(byte[] buffer) {
        story_data result;
        result = new story_data();
        size = CUtils.ReadShort(buffer, pointer);
        pointer += 2;
        result.episodes = new story_struct0[size];
        for (int i = 0; i < size; ++i) {
            result.episodes[i].episode = buffer[pointer++];
            result.episodes[i].title = CUtils.ReadUnicode(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) * 2 + 2;
            result.episodes[i].story = CUtils.ReadString(buffer, pointer);
            pointer += CUtils.ReadShort(buffer, pointer) + 2;
        }
        return result;
    }
    /// <summary>
    /// Reads a single byte, advancing the offset by one.
    /// </summary>
    public static success_data get_success(byte[] buffer) {
        success_data result;
        result = new success_data();
        result.success = buffer[pointer++];
        return result;
    }
}
