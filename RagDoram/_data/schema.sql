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
