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
CREATE TABLE IF NOT EXISTS skill_info (
    skill_id INTEGER PRIMARY KEY,
    skill_name TEXT,
    skill_detail TEXT
);
-- 기본 스킬 (서머너, 소드맨, 매지션, 아콜라이트, 아처)
INSERT OR IGNORE INTO skill_info(skill_id, skill_name, skill_detail) VALUES
    (5019, '깨물기', '대상을 물어뜯어 물리 피해를 준다.'),
    (5025, '실버바인 스템 스피어', '대상에게 실버바인 줄기를 날려 마법 피해를 준다.'),
    (5027, '캣닢 메테오', '지정한 곳에 캣닢 운석을 떨어뜨려 마법 피해를 준다.'),
    (5032, '피키 펙', '대상을 여러 번 쪼아 물리 피해를 준다.'),
    (5035, '루나틱 캐롯 비트', '지정한 곳에 당근을 휘둘러 물리 피해를 준다.'),
    (5, '배쉬', '대상을 강하게 내려친다.'),
    (7, '매그넘 브레이크', '주위에 불꽃을 터뜨려 화속성 물리 피해를 준다.'),
    (14, '콜드 볼트', '대상에게 얼음 화살을 떨어뜨려 수속성 마법 피해를 준다.'),
    (19, '파이어 볼트', '대상에게 불 화살을 떨어뜨려 화속성 마법 피해를 준다.'),
    (20, '라이트닝 볼트', '대상에게 번개 화살을 떨어뜨려 풍속성 마법 피해를 준다.'),
    (28, '힐', '대상의 HP 를 회복한다. 언데드에게는 성속성 피해를 준다.'),
    (29, '속도 증가', '대상의 AGI 와 이동 속도를 올린다.'),
    (34, '블레싱', '대상의 STR, DEX, INT 를 올린다.'),
    (46, '더블 스트레이핑', '대상에게 화살 두 발을 쏘아 물리 피해를 준다.');

-- 스킬 레벨마다 한 행 (같은 스킬, 레벨을 다시 저장하면 덮어쓸지 묻는다)
CREATE TABLE IF NOT EXISTS skill_formula (
    skill_id INTEGER,
    skill_level INTEGER,
    skill_formula_min TEXT,
    skill_formula_max TEXT,
    PRIMARY KEY (skill_id, skill_level)
);

-- class_code 는 CLASS_INFO 숫자
CREATE TABLE IF NOT EXISTS aspd_base_info (
    class_code INTEGER PRIMARY KEY,
    base_aspd INTEGER
);

-- equip_type 1 무기 (equip_type_value 는 CATEGORY_WEAPON 숫자), 2 방어구 (CATEGORY_ARMOR 숫자); left_weapon 1 왼손
CREATE TABLE IF NOT EXISTS aspd_penalty_info (
    class_code INTEGER,
    equip_type INTEGER,
    equip_type_value INTEGER,
    left_weapon INTEGER DEFAULT 0,
    penalty_value INTEGER
);

-- 직업마다 기본 ASPD (CLASS_INFO 숫자): 아처 계열 152, 매지션 계열과 소울링커/소울리퍼 150, 그 밖 156
INSERT OR IGNORE INTO aspd_base_info(class_code, base_aspd) VALUES
    (0, 156), (1, 156), (2, 150), (3, 152), (4, 156), (5, 156), (6, 156), (23, 156), (24, 156), (25, 156), (4046, 156),
    (7, 156), (8, 156), (9, 150), (10, 156), (11, 152), (12, 156), (14, 156), (15, 156), (16, 150), (17, 156), (18, 156), (19, 152), (20, 152), (4047, 156), (4049, 150),
    (4008, 156), (4009, 156), (4010, 150), (4011, 156), (4012, 152), (4013, 156), (4015, 156), (4016, 156), (4017, 150), (4018, 156), (4019, 156), (4020, 152), (4021, 152),
    (4054, 156), (4055, 150), (4056, 152), (4057, 156), (4058, 156), (4059, 156), (4066, 156), (4067, 150), (4068, 152), (4069, 152), (4070, 156), (4071, 156), (4072, 156),
    (4190, 156), (4211, 156), (4212, 156), (4215, 156), (4218, 156), (4239, 156), (4240, 150),
    (4252, 156), (4253, 156), (4254, 156), (4255, 150), (4256, 156), (4257, 152), (4258, 156), (4259, 156), (4260, 156), (4261, 150), (4262, 156), (4263, 152), (4264, 152);
-- 노비스, 소드맨, 시프, 어세신의 장비 감소
INSERT INTO aspd_penalty_info(class_code, equip_type, equip_type_value, left_weapon, penalty_value) VALUES
    (0, 1, 1, 0, -2), (0, 1, 2, 0, -6), (0, 1, 4, 0, -8), (0, 2, 2, 0, -5),
    (1, 1, 1, 0, -3), (1, 1, 2, 0, -4), (1, 1, 3, 0, -7), (1, 1, 6, 0, -6), (1, 2, 2, 0, -3),
    (6, 1, 1, 0, -2), (6, 1, 2, 0, -6), (6, 1, 15, 0, -8), (6, 2, 2, 0, -5),
    (12, 1, 1, 0, -2), (12, 1, 14, 0, -1), (12, 1, 1, 1, -6), (12, 1, 2, 1, -8);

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

