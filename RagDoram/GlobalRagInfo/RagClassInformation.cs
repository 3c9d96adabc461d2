/*
 * Holds one class's tier together with its level, job level, stat and trait-stat limits and its
 * starting stat points. SetClassInfo first resets every limit to the defaults, then lets the tier
 * adjust them. GetClassDimention chooses the tier by checking named classes and code ranges in a
 * fixed order.
 */
namespace GlobalRagInfo
{
    /// <summary>
    /// 직업 하나의 차수와 레벨/스탯 범위
    /// </summary>
    public class RagClassInformation
    {
        public CLASS_INFO Class { get; set; }
        public CLASS_DIMENTION_INFO ClassDimention { get; set; }
        /// <summary>
        /// Gender defaults to male, and SetClassInfo never touches it, so it survives a class
        /// change.
        /// </summary>
        public bool isMan { get; set; } = true;

        public int MinLevelBoundary { get; set; }
        public int MaxLevelBoundary { get; set; }
        public int MinJobLevelBoundary { get; set; }
        public int MaxJobLevelBoundary { get; set; }
        public int MinStatusBoundary { get; set; }
        public int MaxStatusBoundary { get; set; }
        public int MinAttrStatusBoundary { get; set; }
        public int MaxAttrStatusBoundary { get; set; }
        // 레벨 1 에서 가진 스테이터스 포인트 (전승 계열은 100)
        public int InitialStatusPoint { get; set; }

        /// <summary>
        /// A new instance starts as NOVICE, so its tier and limits are filled from the first call.
        /// </summary>
        public RagClassInformation() : this(CLASS_INFO.NOVICE)
        {
        }

        public RagClassInformation(CLASS_INFO classInfo)
        {
            SetClassInfo(classInfo);
        }

        /// <summary>
        /// 직업을 바꾸고 그 직업의 차수와 범위를 채운다 (성별은 그대로)
        /// </summary>
        public void SetClassInfo(CLASS_INFO classInfo)
        {
            Class = classInfo;
            ClassDimention = GetClassDimention(classInfo);

            // Resetting before the switch means a change from, say, a fourth-tier class to NOVICE
            // does not keep the maximum level of 250.
            MinLevelBoundary = 1;
            MaxLevelBoundary = 99;
            MinJobLevelBoundary = 1;
            MaxJobLevelBoundary = 50;
            MinStatusBoundary = 1;
            MaxStatusBoundary = 99;
            MinAttrStatusBoundary = 0;
            MaxAttrStatusBoundary = 0;
            InitialStatusPoint = 48;

            // CLASS_DIMENTION_2ND has no case, so it keeps the defaults: levels 1 to 99, job level
            // up to 50, stats up to 99 and 48 starting points.
            switch (ClassDimention)
            {
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_0ST:
                    MaxJobLevelBoundary = 10;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_1ST:
                    // Of the first-tier classes, only SUPER_NOVICE reaches job level 99 and only
                    // NINJA and GUNSLINGER reach 70. TAEKWON and the six base classes stay at 50.
                    if (classInfo == CLASS_INFO.SUPER_NOVICE)
                        MaxJobLevelBoundary = 99;
                    else if (classInfo == CLASS_INFO.NINJA || classInfo == CLASS_INFO.GUNSLINGER)
                        MaxJobLevelBoundary = 70;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_TRANS2ND:
                    MaxJobLevelBoundary = 70;
                    InitialStatusPoint = 100;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_3RD:
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_EACHTRANS2ND:
                    // 서머너는 레벨 1 부터 키우는 직업
                    MinLevelBoundary = (classInfo == CLASS_INFO.SUMMONER) ? 1 : 99;
                    MaxLevelBoundary = 200;
                    MaxJobLevelBoundary = 70;
                    MaxStatusBoundary = 130;
                    // Extended classes share the third-tier limits but keep the default 48
                    // starting points.
                    if (ClassDimention == CLASS_DIMENTION_INFO.CLASS_DIMENTION_3RD)
                        InitialStatusPoint = 100;
                    break;
                case CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH:
                    MinLevelBoundary = 200;
                    MaxLevelBoundary = 250;
                    MaxStatusBoundary = 130;
                    // Only the fourth tier raises the trait-stat maximum above 0.
                    MaxAttrStatusBoundary = 100;
                    InitialStatusPoint = 100;
                    break;
            }
        }

        /// <summary>
        /// The order of checks decides the result. For example, SOUL_LINKER (4049) passes no range
        /// check before 4080, so without its named test it would come out third tier.
        /// </summary>
        private static CLASS_DIMENTION_INFO GetClassDimention(CLASS_INFO classInfo)
        {
            int code = (int)classInfo;

            if (classInfo == CLASS_INFO.NOVICE)
                return CLASS_DIMENTION_INFO.CLASS_DIMENTION_0ST;
            // NOVICE has already returned, so code <= 6 means the six base classes, codes 1 to 6.
            if (code <= 6 || classInfo == CLASS_INFO.SUPER_NOVICE || classInfo == CLASS_INFO.GUNSLINGER || classInfo == CLASS_INFO.NINJA || classInfo == CLASS_INFO.TAEKWON)
                return CLASS_DIMENTION_INFO.CLASS_DIMENTION_1ST;
            // Among the listed codes, below 4000 this leaves codes 7 to 20.
            if (code < 4000 || classInfo == CLASS_INFO.STAR_GLADIATOR || classInfo == CLASS_INFO.SOUL_LINKER)
                return CLASS_DIMENTION_INFO.CLASS_DIMENTION_2ND;
            if (code < 4046)
                return CLASS_DIMENTION_INFO.CLASS_DIMENTION_TRANS2ND;
            if (code < 4080)
                return CLASS_DIMENTION_INFO.CLASS_DIMENTION_3RD;
            if (code < 4252)
                return CLASS_DIMENTION_INFO.CLASS_DIMENTION_EACHTRANS2ND;
            // Any code of 4252 or more, including a value cast from an unlisted number, is treated
            // as fourth tier.
            return CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH;
        }
    }
}
