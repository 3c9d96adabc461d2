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
    buff_level INTEGER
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
-- 레벨 범위에서 한 레벨 오를 때 얻는 스테이터스 포인트 (떠나는 레벨 기준: 1~99 Lv/5+3, 100~150 Lv/10+13, 151~ (Lv-150)/7+28, 176 이후는 같은 규칙을 이어 씀)
CREATE TABLE IF NOT EXISTS status_point_info (
    MinLevelBoundary INTEGER,
    MaxLevelBoundary INTEGER,
    StatusPoint INTEGER
);
INSERT INTO status_point_info VALUES (1, 4, 3), (5, 9, 4), (10, 14, 5), (15, 19, 6), (20, 24, 7), (25, 29, 8), (30, 34, 9), (35, 39, 10), (40, 44, 11), (45, 49, 12), (50, 54, 13), (55, 59, 14), (60, 64, 15), (65, 69, 16), (70, 74, 17), (75, 79, 18), (80, 84, 19), (85, 89, 20), (90, 94, 21), (95, 99, 22), (100, 109, 23), (110, 119, 24), (120, 129, 25), (130, 139, 26), (140, 149, 27), (150, 156, 28), (157, 163, 29), (164, 170, 30), (171, 177, 31), (178, 184, 32), (185, 191, 33), (192, 198, 34), (199, 205, 35), (206, 212, 36), (213, 219, 37), (220, 226, 38), (227, 233, 39), (234, 240, 40), (241, 247, 41), (248, 249, 42);

-- 스탯 범위에서 1 올릴 때 드는 포인트 (1~99 (스탯-1)/10+2, 100~ 16+4*((스탯-100)/5))
CREATE TABLE IF NOT EXISTS status_point_weight_info (
    MinStatusBoundary INTEGER,
    MaxStatusBoundary INTEGER,
    StatusPointWeight INTEGER
);
INSERT INTO status_point_weight_info VALUES (1, 10, 2), (11, 20, 3), (21, 30, 4), (31, 40, 5), (41, 50, 6), (51, 60, 7), (61, 70, 8), (71, 80, 9), (81, 90, 10), (91, 99, 11), (100, 104, 16), (105, 109, 20), (110, 114, 24), (115, 119, 28), (120, 124, 32), (125, 129, 36);

-- 잡 레벨에 따른 스탯 보너스 (ClassType = CLASS_INFO), 행이 없는 직업/레벨은 보너스 0
CREATE TABLE IF NOT EXISTS job_level_status_weight (
    ClassType INTEGER,
    JobLevel INTEGER,
    statusStr INTEGER,
    statusAgi INTEGER,
    statusVit INTEGER,
    statusInt INTEGER,
    statusDex INTEGER,
    statusLuk INTEGER,
    PRIMARY KEY (ClassType, JobLevel)
);

CREATE TABLE IF NOT EXISTS job_level_attr_status_weight (
    ClassType INTEGER,
    JobLevel INTEGER,
    statusPower INTEGER,
    statusStamina INTEGER,
    statusWisdom INTEGER,
    statusSpell INTEGER,
    statusConcentration INTEGER,
    statusCreative INTEGER,
    PRIMARY KEY (ClassType, JobLevel)
);

