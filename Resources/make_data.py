#!/usr/bin/env python3
"""Writes the game's binary data files under Resources/ in the layouts their readers read
(003_part/src/DataLoader.cs, 001_part/src/Text.cs, 003_part/src/Stage.cs; little-endian, game
strings with a one-byte length). Run from anywhere: python3 Resources/make_data.py"""
import os, struct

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
# asset u8 type (ASSET_TYPE) and its name.
ASSETS = [
    (0, 'SettingsData'), (0, 'SkillsData'), (3, 'text'), (1, 'patterns'), (1, 'enemies'),
    (2, 'Thumbnails'), (3, 'menu'), (13, 'MainMap1'), (3, 'prologue'), (3, 'tutorial'),
    (5, 'Chara2'), (5, 'Chara3'), (5, 'Spirit2'), (5, 'Spirit3'), (12, '3'),
]
def packages(assets):
    out = u16(1) + u16(len(assets)) + u16(1) + u8(0)
    for kind, name in assets:
        out += u8(kind) + narrow(name)
    return out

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
    'ERROR_CONNECTION': 'Connection error: $', 'ERROR_MAINTENANCE': 'Under maintenance: $',
    'N_MAINTENANCE': 'Under maintenance: $', 'INHERIT_SESSION_CAUTION': 'Transfer code valid until $',
    'PRESENT_ACCEPTED': 'Received: $', 'PRESENT_CONFIRM': 'Receive $?',
    'LOGIN_NAME_ASK_INVALID': 'This name can not be used.',
    'MENU_TITLE_GSHAPON': 'Gacha', 'MENU_TITLE_SHOP': 'Shop', 'GASHAPON_PLAY_GASHAPON': 'Draw',
    'GASHAPON_ABOUT_THIS_GASHAPON': 'About this gacha', 'SHOP_BUY_BALL': 'Buy jewels', 'SHOP_EXCHANGE_MONEY': 'Jewels for money',
}
def plain(name):
    return WORDING.get(name, name.replace('_', ' ').capitalize())

def enemies(records):
    # Byte 0: record size; each record id, attribute, hp, attack, defense, turn, drop, view, scale.
    out = u8(17)
    for id, attr, hp, atk, dfn, turn, drop, view, scale in records:
        out += u16(id) + u8(attr) + i32(hp) + u16(atk) + u16(dfn) + u8(turn) + u16(drop) + u16(view) + u8(scale)
    return out

def patterns(rows):
    # Each pattern: Settings.patternStride (10) shorts, chances in hundredths.
    return b''.join(b''.join(u16(v) for v in row) for row in rows)

write('packages.bytes', packages(ASSETS))
write('Data/jp/text.bytes', table([plain(n) for n in TEXT]))
write('Data/jp/menu.bytes', table(['Menu %d' % i for i in range(186)]))
write('Data/jp/prologue.bytes', table(['Prologue %d' % i for i in range(18)]))
write('Data/jp/tutorial.bytes', table(['Tutorial %d' % i for i in range(200)]))
write('Data/patterns.bytes', patterns([[5000, 3000, 2000, 0, 0, 0, 0, 0, 0, 0]]))
write('Data/enemies.bytes', enemies([(1, 1, 300, 20, 10, 3, 1, 1, 100), (2, 2, 500, 30, 15, 3, 1, 2, 100)]))
