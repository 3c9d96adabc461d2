-- RagDoram 기본 데이터베이스 구조 (데이터베이스 파일이 없을 때 한 번 실행된다)

-- [아이템]
CREATE TABLE IF NOT EXISTS iteminfo (
    ItemID INTEGER PRIMARY KEY,
    ItemName TEXT,
    ItemSlotCount TEXT,
    ItemType INTEGER,
    ItemCategory TEXT,
    ItemPosition TEXT,
    ItemWeight TEXT,
    ItemPrice TEXT,
    ItemRequireLevel TEXT,
    ItemLevel TEXT,
    ItemAttack TEXT,
    ItemDefense TEXT,
    ItemDetail TEXT,
    ItemImageUrl TEXT
);

-- [장비]
CREATE TABLE IF NOT EXISTS equipment_list (
    equip_id TEXT PRIMARY KEY,
    item_id INTEGER
);

CREATE TABLE IF NOT EXISTS equipment_option_list (
    equip_id TEXT,
    option_code INTEGER,
    option_name TEXT,
    option_detail TEXT,
    option_type INTEGER,
    option_value INTEGER
);

CREATE TABLE IF NOT EXISTS option_info (
    option_code INTEGER PRIMARY KEY AUTOINCREMENT,
    option_name TEXT,
    option_detail TEXT
);

-- 기본 옵션 (OPTION 의 숫자와 문자열, 수정/삭제 불가)
INSERT INTO option_info (option_code, option_name) VALUES
    (0, '공격력'), (1, '마법공격력'), (2, '방어력'), (3, '마법방어력'), (4, '모든 스탯'), (5, 'STR'),
    (6, 'AGI'), (7, 'VIT'), (8, 'INT'), (9, 'DEX'), (10, 'LUK'), (11, '명중'),
    (12, '회피'), (13, '완전회피'), (14, '크리티컬'), (15, '공격 속도'), (16, '무기 공격력'), (17, '무기 마법공격력'),
    (18, '강화 공격력'), (19, '강화 마법공격력'), (20, '제련'), (21, 'POW'), (22, 'STA'), (23, 'WIS'),
    (24, 'SPL'), (25, 'CON'), (26, 'CRT'), (27, 'P.ATK'), (28, 'S.MATK'), (29, 'H.PLUS'),
    (30, 'C.RATE'), (31, 'RES'), (32, 'MRES'), (33, '종족별 물리 데미지'), (34, '크기별 물리 데미지'), (35, '속성별 물리 데미지'),
    (36, '보스 물리 데미지'), (37, '종족별 마법 데미지'), (38, '크기별 마법 데미지'), (39, '속성별 마법 데미지'), (40, '보스 마법 데미지'), (41, '원거리 물리 데미지'),
    (42, '근거리 물리 데미지');

-- [버프]
CREATE TABLE IF NOT EXISTS buff_list (
    buff_id INTEGER,
    buff_type INTEGER,
    buff_level INTEGER,
    PRIMARY KEY (buff_id, buff_type, buff_level)
);

CREATE TABLE IF NOT EXISTS buff_option_list (
    rowid INTEGER PRIMARY KEY AUTOINCREMENT,
    buff_id INTEGER,
    buff_type INTEGER,
    buff_level INTEGER,
    option_code INTEGER,
    option_name TEXT,
    option_type INTEGER,
    option_value INTEGER,
    option_detail TEXT
);

-- [동기화]
CREATE TABLE IF NOT EXISTS costume_item (
    item_id INTEGER PRIMARY KEY,
    item_category TEXT
);

CREATE TABLE IF NOT EXISTS costume_character_option (
    item_id INTEGER,
    option_id INTEGER,
    option_value INTEGER,
    PRIMARY KEY (item_id, option_id)
);

-- [캐릭터 검색, 블랙리스트]
CREATE TABLE IF NOT EXISTS aid_black_list (
    aid INTEGER PRIMARY KEY,
    detail TEXT,
    extraInfo TEXT
);

-- [직업]

-- [스킬]

-- [시뮬레이터]
