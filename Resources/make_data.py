#!/usr/bin/env python3
"""Writes the game's binary data files under Resources/ in the layouts their readers read
(003_part/src/DataLoader.cs, 001_part/src/Text.cs, 003_part/src/Stage.cs; little-endian, game
strings with a one-byte length). Run from anywhere: python3 Resources/make_data.py"""
import json, os, struct

HERE = os.path.dirname(os.path.abspath(__file__))

def u8(v): return struct.pack('<B', v)
def u16(v): return struct.pack('<H', v)
def i32(v): return struct.pack('<i', v)
def narrow(s): b = s.encode('latin-1'); return u8(len(b)) + b
def wide(s): s = s.replace('\n', '|'); return u8(len(s)) + s.encode('utf-16-le')

def write(path, data):
    path = os.path.join(HERE, path)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)

# DataLoader's package list: u16 packages; each u16 assets, u16 version, u8 build, then per
# asset u8 type (ASSET_TYPE) and its name. A package for each type, its assets those named here
# and every file under Data/ (data_files), each once.
ASSETS = [
    (0, 'SettingsData'), (0, 'SkillsData'), (3, 'text'), (1, 'patterns'), (1, 'enemies'),
    (2, 'Thumbnails'), (3, 'menu'), (13, 'MainMap1'), (3, 'prologue'), (3, 'tutorial'),
    (13, 'AreaMap1'), (13, 'AreaMap2'), (7, 'quest_1_1_1'), (7, 'quest_1_1_2'), (7, 'quest_1_2_1'), (11, '1'),
    (9, 'Chara1'), (9, 'Chara2'), (9, 'Chara3'), (10, 'Spirit1'), (10, 'Spirit2'), (10, 'Spirit3'), (12, '1'), (12, '2'), (12, '3'),
    (4, 'story_1_1_1_a_script'), (3, 'story_1_1_1_a'), (4, 'story_1_1_1_b_script'), (3, 'story_1_1_1_b'), (5, 'Chara1'), (5, 'Chara2'),
    (5, 'Chara3'), (5, 'Spirit2'), (5, 'Spirit3'),
    (6, 'Enemy1'), (6, 'Enemy2'), (10, 'Spirit6'), (5, 'Spirit1'), (5, 'Spirit6'), (8, '1'),
    (7, 'event1'), (7, 'daily0'), (7, 'daily1'), (7, 'daily2'), (7, 'daily3'), (7, 'daily4'), (7, 'daily5'), (7, 'daily6'),
    (4, 'story_1_1_2_a_script'), (3, 'story_1_1_2_a'),
]
def packages(assets):
    kinds = sorted(set(kind for kind, name in assets))
    out = u16(len(kinds))
    for k in kinds:
        names = list(dict.fromkeys(name for kind, name in assets if kind == k))
        out += u16(len(names)) + u16(1) + u8(0) + b''.join(u8(k) + narrow(n) for n in names)
    return out

# The type of each folder under Data/ (as DataLoader.LoadData reads them: a prefab of type 2 in
# a folder named after itself, 0 and 1 at the top), and what GetFullName puts around a name.
FOLDERS = {'jp': 3, 'story': 4, 'avatars': 5, 'enemies': 6, 'quests': 7, 'effects': 8, 'characters': 9,
           'spirits': 10, 'backgrounds': 11, 'weapons': 12, 'maps': 13}
FULL_NAMES = {5: ('', '_Avatar'), 8: ('Effect', ''), 11: ('Background', ''), 12: ('Weapon', '')}
def data_files():
    found = []
    for folder, dirs, files in sorted(os.walk(os.path.join(HERE, 'Data'))):
        sub = os.path.relpath(folder, os.path.join(HERE, 'Data'))
        for f in sorted(files):
            name, ext = os.path.splitext(f)
            kind = (0 if ext == '.json' else 1) if sub == '.' else 2 if sub == name else FOLDERS[sub]
            prefix, suffix = FULL_NAMES.get(kind, ('', ''))
            found.append((kind, name[len(prefix):len(name) - len(suffix)]))
    return found

# Text.Init / Text.Load: u16 count, then each entry as a wide string.
def table(strings):
    return u16(len(strings)) + b''.join(wide(s) for s in strings)

# The TEXT entries, in TEXT's order: our own plain wording; "$" takes the value the popup names.
TEXT = """CHARA_1_NAME CHARA_1_SHORT CHARA_2_NAME CHARA_2_SHORT CHARA_3_NAME CHARA_3_SHORT BUTTON_GIVEUP
BUTTON_CONTINUE BUTTON_RETRY BUTTON_CLOSE ERROR_CONNECTION ERROR_MAINTENANCE BUTTON_NOTIFICATION_DETAIL
BUTTON_BACK TITLE_NOTIFICATION AGREEMENT BUTTON_AGREEMENT BUTTON_AGREEMENT_ACCEPT BUTTON_AGREEMENT_REFUSE
BUTTON_YES BUTTON_NO AGREEMENT_CONFIRM CAUTION INPUT_NAME_TITLE INPUT_NAME_DESC BUTTON_OK AGREEMENT_ALERT
MENU_ENCYCLOPEDIA MENU_STORY MENU_CHANGE_NAME MENU_INVITE MENU_SERIAL MENU_WEBSITE MENU_DICTIONARY MENU_ITEM
MENU_OPTION MENU_INHERIT MENU_HELP MENU_NOTIFICATION INHERIT_ID INHERIT_PASS INHERIT_PASS2 INHERIT_DESC
BUTTON_SETTING BUTTON_COPY INHERIT_CAUTION INHERIT_TRANSFER_TITLE INHERIT_TRANSFER BUTTON_CANCEL INHERIT_WRONG
INHERIT_PASSWORD BUTTON_START SELECT_AREA SELECT_STAGE SELECT_QUEST SELECT_SET CHARASET ATTACK DEFENSE HEAL
SUMMON PRESENT_LIMIT PRESENT_UNIT PRESENT_MONEY PRESENT_GET_ALL PRESENT_GET_NO_UNIT PRESENT_ACCEPTED PRESENT
PRESENT_CONFIRM PRESENT_ERROR1 PRESENT_ERROR2 BUTTON_CHANGE CHANGENAME_NAME CHANGENAME_CAUTION
NOTIFICATION_CHANGENAME_SUCCESS FRIENDSSEARCH FRIENDSSEARCH_TITLE FRIENDSSEARCH_EXPLAINED FRIENDSSEARCH_HELP
FRIENDSSEARCH_RESULT_TITLE FRIENDSSEARCH_RESULT_KEY SEARCH_END REGISTER_COMPLETED REGISTER_REQUESTED
REGISTER_UNREQUESTED PRESENT_GET_ALL_NO_UNIT ITEM_LABEL_1 ITEM_LABEL_101 ITEM_LABEL_102 ITEM_LABEL_201
ITEM_LABEL_202 ITEM_LABEL_203 ITEM_LABEL_204 ITEM_LABEL_205 ITEM_LABEL_301 ITEM_LABEL_401 FRIENDSMENU_TITLE
FRIENDSMENU_REWORD_EVERYDAY FRIENDSMENU_ABOUT_REFRESHTIME FRIENDSMENU_ABOUT_REGISTRY_REWORD
FRIENDSMENU_ABOUT_REGISTRY_30 FRIENDSMENU_BUTTON_ADD BUTTON_ON BUTTON_OFF OPTION_RECOVER_AP OPTION_NOTICE
OPTION_NOTICE_FRIENDS OPTION_BGM OPTION_SE OPTION_VOICE GASHAPON_PLAY_GASHAPON GASHAPON_GASHAPON_PREMIUM
GASHAPON_ABOUT_THIS_GASHAPON GASHAPON_PLAY_5000MONEY GASHAPON_GASHAPON_NORMAL GASHAPON_PLAY_1500MONEY
GASHAPON_ABOUT_REMAINDER SHOP_BUY_BALL SHOP_EXCHANGE_MONEY SHOP_REMAINDER LIBRARY_BTN_CHAR LIBRARY_BTN_WEPON
LIBRARY_BTN_PET STORY_BTN_MAIN STORY_BTN_PROLOGUE REWARD_TITLE REWARD_QUEST_REWARD REWARD_ENEMY_COUNT
REWARD_EXP REMIND_REMIND REMIND_INQUIRY REMIND_TERMSOFSERVICE REMIND_CREDIT REMIND_RIGHT FRIENDSET
FRIENDSET_REWARD MENU_TITLE_SHOP MENU_TITLE_FRIENDS MENU_TITLE_GSHAPON MENU_TITLE_EQUIP MENU_TITLE_MENU
GAMEOVER_MAIN GAMEOVER_SUB FRIEND_MISSION_TOPIC CLOSE_APP BUTTON_RECOVER BUTTON_BUY_JEWEL
BUTTON_LEVELUP_SELECT BUTTON_LEVELUP BUTTON_RELEVELUP TUTORIAL_501 TUTORIAL_502 TUTORIAL_503 TUTORIAL_504
TUTORIAL_505 TUTORIAL_506 TUTORIAL_507 TUTORIAL_508 ITEM_LABEL_3 NGWORD ERROR_DEACTIVATED ERROR_INVITE
ERROR_VERSION_IOS ERROR_VERSION_ANDROID ERROR_LEVELUP_MAX ERROR_LEVELUP_NOTENOUGH GIVEUP_CONFIRM
ERROR_QUEST_TOO_EXPENSIVE DEBUG_PANEL ALERT BOOTOMPUP_COMMON_C CANT_LEVELUP_REASON CANT_LEVELUP_TITLE
COMMON_94 DETAIL_BACK_HOME FRIEND_INVITE_2 GET_AP INHERIT_SESSION_CAUTION ITEM_SHOP LOGIN_NAME_ASK_INVALID
MAP_GO_OK MSG_SERVER_ERROR NEW_INVITE_SUBMIT_GENERIC_ERROR N_FRIEND_TODAY_CHALLENGE N_MAINTENANCE
PD_BAN_USER_VIOLATED SAVE_SESSION_INVALID TEAM_EDITING""".split()
WORDING = {
    'ERROR_CONNECTION': 'Connection error: $',
    'N_MAINTENANCE': 'Under maintenance: $', 'INHERIT_SESSION_CAUTION': 'Transfer code valid until $',
    'PRESENT_ACCEPTED': 'Received: $', 'PRESENT_CONFIRM': 'Receive $?',
    'LOGIN_NAME_ASK_INVALID': 'This name can not be used.',
    'MENU_TITLE_FRIENDS': 'Friends', 'MENU_INVITE': 'Invite code', 'FRIENDSSEARCH': 'Keyword search', 'MENU_TITLE_MENU': 'Menu',
    'FRIENDSSEARCH_RESULT_KEY': 'Keyword: $', 'N_FRIEND_TODAY_CHALLENGE': "Today's challenge: $",
    'NEW_INVITE_SUBMIT_GENERIC_ERROR': 'This invite code can not be used.',
    'TITLE_NOTIFICATION': 'News', 'MENU_NOTIFICATION': 'News', 'BUTTON_NOTIFICATION_DETAIL': 'All news', 'MENU_SERIAL': 'Serial code',
    'BUTTON_OK': 'OK', 'BUTTON_YES': 'Yes', 'BUTTON_GIVEUP': 'Give up', 'BUTTON_CLOSE': 'Close', 'BUTTON_BACK': 'Back', 'PRESENT': 'all the presents',
    'PRESENT_GET_ALL': 'Receive all', 'PRESENT_GET_NO_UNIT': 'Receive all but units',
    'ERROR_MAINTENANCE': 'The game can not be used now.', 'PD_BAN_USER_VIOLATED': 'This version can not be used: please update.',
    'SAVE_SESSION_INVALID': 'Wrong ID or password.', 'COMMON_94': 'Quit the game?',
    'CANT_LEVELUP_REASON': 'Not enough crystals to level up.', 'CANT_LEVELUP_TITLE': 'This unit is at its highest level.',
    'MENU_TITLE_EQUIP': 'Units', 'BUTTON_LEVELUP_SELECT': 'Level up', 'BUTTON_LEVELUP': 'Level up', 'BOOTOMPUP_COMMON_C': 'Yes',
    'MENU_ENCYCLOPEDIA': 'Library', 'LIBRARY_BTN_CHAR': 'Characters', 'LIBRARY_BTN_WEPON': 'Weapons', 'LIBRARY_BTN_PET': 'Spirits',
    'MENU_TITLE_GSHAPON': 'Gacha', 'MENU_TITLE_SHOP': 'Shop', 'GASHAPON_PLAY_GASHAPON': 'Draw',
    'GASHAPON_ABOUT_THIS_GASHAPON': 'About this gacha', 'SHOP_BUY_BALL': 'Buy jewels', 'SHOP_EXCHANGE_MONEY': 'Jewels for money',
    'BUTTON_NO': 'No', 'BUTTON_CONTINUE': 'Continue', 'BUTTON_BUY_JEWEL': 'Buy jewels', 'GAMEOVER_MAIN': 'Game over',
    'GAMEOVER_SUB': 'Continue for $ jewels?',
    'MAP_GO_OK': 'Go ahead', 'MSG_SERVER_ERROR': 'OK', 'BUTTON_RETRY': 'Retry', 'ITEM_LABEL_1': 'Jewel', 'PRESENT_MONEY': '銭',
    'DETAIL_BACK_HOME': 'Back to the home map?', 'BUTTON_START': 'Start', 'INHERIT_ID': 'Your ID', 'INHERIT_DESC': 'Set a password',
    'BUTTON_SETTING': 'Set', 'BUTTON_COPY': 'Copy', 'INHERIT_CAUTION': 'Keep your ID and password safe.', 'INHERIT_TRANSFER_TITLE': 'Transfer',
    'AGREEMENT': 'The terms of use have changed: please read them and accept them to play on.', 'BUTTON_AGREEMENT': 'Terms of use',
    'BUTTON_AGREEMENT_ACCEPT': 'Accept', 'BUTTON_AGREEMENT_REFUSE': 'Refuse', 'AGREEMENT_CONFIRM': 'Accept the terms of use?',
    'AGREEMENT_ALERT': 'You can play once you accept the terms of use.', 'CAUTION': 'Take a rest now and then while you play.',
    'INPUT_NAME_TITLE': 'Your name', 'INPUT_NAME_DESC': 'What shall we call you?', 'MENU_STORY': 'Story so far',
    'MENU_CHANGE_NAME': 'Change name', 'MENU_OPTION': 'Options', 'MENU_INHERIT': 'Transfer', 'MENU_HELP': 'Help',
    'INHERIT_TRANSFER': 'Transfer data here', 'BUTTON_CANCEL': 'Cancel', 'CHARASET': 'Set ', 'BUTTON_CHANGE': 'Change',
    'CHANGENAME_NAME': 'New name', 'CHANGENAME_CAUTION': 'Your friends see the name you choose.', 'FRIENDSSEARCH_TITLE': 'Search',
    'FRIENDSSEARCH_HELP': 'Type a friend key, or a name to match word for word.', 'FRIENDSSEARCH_RESULT_TITLE': 'Search result',
    'SEARCH_END': 'End search', 'REGISTER_COMPLETED': 'Already a friend', 'REGISTER_UNREQUESTED': 'Not a friend yet',
    'FRIENDSMENU_BUTTON_ADD': 'Add friend', 'BUTTON_ON': 'On', 'BUTTON_OFF': 'Off', 'OPTION_RECOVER_AP': 'When AP is full',
    'OPTION_NOTICE': 'When a present arrives', 'OPTION_NOTICE_FRIENDS': 'When a friend invites you', 'OPTION_BGM': 'BGM',
    'OPTION_SE': 'SE', 'STORY_BTN_MAIN': 'Main story', 'STORY_BTN_PROLOGUE': 'Prologue', 'REMIND_REMIND': 'Info',
    'REMIND_INQUIRY': 'Contact us', 'REMIND_TERMSOFSERVICE': 'Terms of use', 'REMIND_CREDIT': 'Credits', 'REMIND_RIGHT': 'Rights',
    'FRIEND_INVITE_2': 'OK',
}
def plain(name):
    return WORDING.get(name, name.replace('_', ' ').capitalize())

def enemies(records):
    # Byte 0: record size; each record id, attribute, hp, attack, defense, turn, drop, view, scale.
    out = u8(17)
    for id, attr, hp, atk, dfn, turn, drop, view, scale in records:
        out += u16(id) + u8(attr) + i32(hp) + u16(atk) + u16(dfn) + u8(turn) + u16(drop) + u16(view) + u8(scale)
    return out

# A stage's quest file (Stage.Init/LoadHeader/Load): background, opening story, then one block
# per quest, its size first. A quest: id, name, AP, handicap (type, param), the quest to clear
# first, the first-clear reward (type, id, amount), hidden, its opening and ending stories, its
# waves; the rest is the same for all.
# A wave: enemy count (bit 7 marks the boss wave), skill rate, then per kind of enemy its id,
# level, rate (0: a boss) and drop pattern.
WAVES = [(2, 0, [(1, 1, 100, 1)]), (0x81, 0, [(2, 1, 0, 1)])]
# The practice quest's boss always drops a unit chest (pattern 2): the unit of its prefab's drops.
# It is the tutorial's second and third battle, one wave of one enemy (3): the script awaits its
# attack, and its summon brings it down, which ends the battle.
UNIT_DROP = [(0x81, 0, [(3, 1, 0, 2)])]
def quest(id, name, ap, handicap, condition, reward, hidden=0, opening='', ending='', waves=WAVES):
    body = i32(id) + wide(name) + u16(120) + u8(1) + u8(ap) + u8(0) + u8(0) + u8(1) + u8(handicap[0]) + u8(handicap[1])
    body += i32(condition) + u8(1) + u8(1) + u8(reward[0]) + u16(reward[1]) + i32(reward[2]) + u8(5) + u8(2) + u8(5) + u8(5)
    body += u16(50) + u16(100) + u16(200) + u8(1) + u8(2) + u8(3) + narrow(opening) + narrow(ending) + u8(hidden) + u8(len(waves))
    for count, rate, kinds in waves:
        body += u8(len(kinds)) + u8(count) + u8(rate) + b''.join(u16(e) + u8(lv) + u8(r) + u8(d) for e, lv, r, d in kinds)
    return u16(len(body) + 2) + body
def stage(background, opening, quests):
    return narrow(background) + narrow(opening) + u8(len(quests)) + b''.join(quest(*q) for q in quests)

# The quests of each stage file (MapButton.load), with the ids, AP and rewards of the server's.
QUESTS = {
    'quest_1_1_1': [(10101001, 'First steps', 3, (0, 0), 0, (1, 0, 500), 0, '', 'story_1_1_1_b'),
                    (10101002, 'Practice', 3, (0, 0), 10101001, (0, 1, 1), 0, '', '', UNIT_DROP),
                    (10101003, 'The river', 3, (0, 0), 10101002, (2, 3002, 1))],
    'quest_1_1_2': [(10102001, 'Veterans only', 5, (5, 3), 0, (1, 0, 1000), 0, 'story_1_1_2_a'),
                    (10102002, 'The hill', 5, (0, 0), 10102001, (0, 3, 30))],
    'quest_1_2_1': [(10201001, 'Into the woods', 8, (0, 0), 0, (1, 0, 2000))],
}
# The event's and each weekday's stage (the stand-in's event list names them event1, daily0 for
# Sunday to daily6): one quest each, its id the stage's id x 1000 + 1; the stand-in charges a quest
# its catalogue lacks 3 AP and gives it no first-clear reward.
QUESTS['event1'] = [(101001, 'Spring event', 3, (0, 0), 0, (1, 0, 0))]
DAYS = ['Sunday', 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday']
QUESTS.update({'daily%d' % d: [((200 + d) * 1000 + 1, DAYS[d] + ' quest', 3, (0, 0), 0, (1, 0, 0))] for d in range(7)})

# Menu entries with their own wording (the rest read "Menu n"): the handicap rules.
MENU_WORDING = {182: 'No $ attribute in the party', 183: 'No $ weapon', 184: 'Player level $ or higher'}
# The tips a game over leaves on the menu (TipBox): titles 111 to 131, texts 134 to 154.
MENU_WORDING.update({i: 'Tip %d' % (i - 110) for i in range(111, 132)})
MENU_WORDING.update({i: 'Tip %d text' % (i - 133) for i in range(134, 155)})

def patterns(rows):
    # Each pattern: Settings.patternStride (10) shorts, chances in hundredths.
    return b''.join(b''.join(u16(v) for v in row) for row in rows)

# A story script (StoryLoading, StoryManager.Load/Exec): its text file, its background ("" keeps
# the one shown), its musics, its avatars (kind 0 Chara, 1 Enemy, 2 Spirit; id), then commands:
# the STORY_COMMAND value, negative to run the next command on the next frame, and its operands.
PLACE, MOVE, SHOW, WAIT, SHOW_SIMPLE, JUMP, STATE, END, SHOW_NEXT = 0, 1, 2, 4, 7, 8, 15, 21, 25
def packed(f): return int(f) << 4 | int(round(f * 10)) % 10
def script(text, background, musics, avatars, commands):
    out = narrow(text) + narrow(background) + u8(len(musics)) + b''.join(narrow(m) for m in musics)
    out += u8(len(avatars)) + b''.join(u8(kind) + u8(id) for kind, id in avatars)
    return out + b''.join(bytes(v & 0xFF for v in command) for command in commands)

# A story's lines in the layout of its STORY_* enum (003_part/src): NAME to NAME_MAX is one
# speech over several boxes; each line is worded from its name.
def lines(story, layout):
    out = []
    for name, last in layout:
        n = (last or len(out)) - len(out) + 1
        said = '%s %s' % (story, name.replace('_', ' ').capitalize())
        out += [said if n == 1 else '%s (%d/%d)' % (said, i + 1, n) for i in range(n)]
    return out
STORY_1_1_1_A = [('NARRATOR_1', 1), ('SERIF_1', 0), ('SERIF_2', 0), ('SERIF_3', 0), ('SERIF_4', 7), ('SERIF_5', 0),
    ('SERIF_6', 0), ('SERIF_7', 0), ('SERIF_8', 13), ('SERIF_9', 0), ('SERIF_10', 16), ('SERIF_11', 0), ('SERIF_12', 19)]
STORY_1_1_1_B = [('SERIF_1', 1), ('SERIF_2', 0), ('SERIF_3', 4)]
STORY_1_1_2_A = [('SERIF_1', 0), ('SERIF_2', 3)]
# The speech of each line: (speaker avatar, line) for SHOW, the speaker again for SHOW_NEXT.
def speeches(layout, speakers, first=0):
    out, line = [], first
    for (name, last), who in zip(layout, speakers):
        out.append((SHOW, who, line))
        for more in range(line + 1, (last or line) + 1): out.append((SHOW_NEXT, who, more))
        line = (last or line) + 1
    return out

write('Data/jp/text.bytes', table([plain(n) for n in TEXT]))
write('Data/jp/menu.bytes', table([MENU_WORDING.get(i, 'Menu %d' % i) for i in range(186)]))
write('Data/jp/prologue.bytes', table(['Prologue %d' % i for i in range(18)]))
# The tutorial's texts: first the letters of its battles' grids (TUTORIAL.FIXED_LETTERS_1 and 2), one
# a cell row by row from the bottom; the first battle's guided words are いか (cells 23, 21) and
# あかるい (cells 14, 21, 16, 23); the third battle's shown word is たぬき (cells 14, 20, 9) and its
# special word ねこ (cells 19, 4), the quest's at the server, its only ね and こ.
FIXED_LETTERS = ['ねこうましかさるくまうしたぬあきるつはなえかびい', 'いかとりこうまうしきさるくまたつはめへねぬさぎび']
write('Data/jp/tutorial.bytes', table(FIXED_LETTERS + ['Tutorial %d' % i for i in range(2, 200)]))
# Pattern 2: a unit chest (TREASURE_TYPE.ITEM) for sure. The boss's drop 0 keeps its prefab's unit.
write('Data/patterns.bytes', patterns([[5000, 3000, 2000, 0, 0, 0, 0, 0, 0, 0], [0, 0, 0, 0, 0, 0, 0, 0, 0, 10000]]))
write('Data/enemies.bytes', enemies([(1, 1, 300, 20, 10, 3, 1, 1, 100), (2, 2, 500, 30, 15, 3, 0, 2, 100),
                                   (3, 2, 120, 30, 15, 3, 0, 2, 100)]))
for name, quests in QUESTS.items():
    write('Data/quests/%s.bytes' % name, stage('Background1', '', quests))
# The first quest's opening, which a new player sees after the prologue: its end starts the
# tutorial (END 1), then the quest (END 0); played from the story menu, both lead back there.
talk = speeches(STORY_1_1_1_A[1:], [0, 1] * 6, 2)
write('Data/story/story_1_1_1_a_script.bytes', script('story_1_1_1_a', 'Background1', ['Field2'], [(0, 1), (0, 2)],
    [(SHOW_SIMPLE, 0), (SHOW_SIMPLE, 1), (PLACE, 0, -2), (PLACE, 1, 2), (-MOVE, 0, packed(0.5), -1), (WAIT, packed(0.5))]
    + talk[:6] + [(-STATE, 1, 1), (JUMP, 1)] + talk[6:] + [(-END, 1), (END, 0)]))
write('Data/jp/story_1_1_1_a.bytes', table(lines('Story 1-1-1 a', STORY_1_1_1_A)))
# Its ending, once the quest is cleared, back to where the player goes after the quest (END 2); it
# is the story menu's episode 2 too, so it sets its background as a story played from there must.
write('Data/story/story_1_1_1_b_script.bytes', script('story_1_1_1_b', 'Background1', [], [(0, 1), (0, 2)],
    [(PLACE, 0, -1), (PLACE, 1, 1)] + speeches(STORY_1_1_1_B, [1, 0, 1]) + [(END, 2)]))
write('Data/jp/story_1_1_1_b.bytes', table(lines('Story 1-1-1 b', STORY_1_1_1_B)))
# Quest 10102001's opening, before its first start, then the quest (END 0).
write('Data/story/story_1_1_2_a_script.bytes', script('story_1_1_2_a', 'Background1', [], [(0, 1), (0, 2)],
    [(PLACE, 0, -1), (PLACE, 1, 1)] + speeches(STORY_1_1_2_A, [0, 1]) + [(END, 0)]))
write('Data/jp/story_1_1_2_a.bytes', table(lines('Story 1-1-2 a', STORY_1_1_2_A)))

# The skills (SkillsData.skillList, by skill id - 1): a summon costs cost - levelModifier x level;
# 1 (characters and weapons) raises the attack, 2 (spirits) the summon's; there are as many as the
# tutorial's friend's skill id (57).
skills = [{'conditions': [], 'conditionOp': 'AND', 'duration': 0, 'cost': 10, 'levelModifier': 0.1, 'probaModifier': 0, 'filter': 'NORMAL_ATTACK',
           'effects': [{'target': 'CHARACTER', 'type': 'ATTACK', 'param': {'type': 'FIXED', 'param1': 1.1}}]},
          {'conditions': [], 'conditionOp': 'AND', 'duration': 0, 'cost': 10, 'levelModifier': 1, 'probaModifier': 0, 'filter': 'ON_SUMMON',
           'effects': [{'target': 'SPIRIT', 'type': 'ATTACK', 'param': {'type': 'FIXED', 'param1': 1.5}}]}]
skills += [{'conditions': [], 'effects': [], 'cost': 100, 'levelModifier': 1}] * 55
write('Data/SkillsData.json', ('{\n  "wordList": [],\n  "skillList": [\n    %s\n  ]\n}\n' % ',\n    '.join(json.dumps(k) for k in skills)).encode())

# Last, once every data file is written.
write('packages.bytes', packages(ASSETS + data_files()))
