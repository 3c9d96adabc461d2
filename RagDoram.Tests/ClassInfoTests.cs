/*
 * Checks the per-class tier and boundary values of RagClassInformation, the class image paths
 * built by ImageResourcePath, and the string values attached to CLASS_INFO members.
 */
using System;
using System.Linq;
using GlobalRagInfo;
using Xunit;

namespace RagDoram.Tests
{
    public class ClassInfoTests
    {
        /// <summary>
        /// Columns are class, tier, min and max base level, max job level, max stat, max attr stat
        /// and initial status points. Min job and min stat are 1 in every row and min attr is 0.
        /// For example, DRAGON_KNIGHT is 4th tier with levels 200 to 250, attr stats up to 100 and
        /// 100 points.
        /// </summary>
        [Theory]
        [InlineData(CLASS_INFO.NOVICE, CLASS_DIMENTION_INFO.CLASS_DIMENTION_0ST, 1, 99, 10, 99, 0, 48)]
        [InlineData(CLASS_INFO.NINJA, CLASS_DIMENTION_INFO.CLASS_DIMENTION_1ST, 1, 99, 70, 99, 0, 48)]
        [InlineData(CLASS_INFO.STAR_GLADIATOR, CLASS_DIMENTION_INFO.CLASS_DIMENTION_2ND, 1, 99, 50, 99, 0, 48)]
        [InlineData(CLASS_INFO.LORD_KNIGHT, CLASS_DIMENTION_INFO.CLASS_DIMENTION_TRANS2ND, 1, 99, 70, 99, 0, 100)]
        [InlineData(CLASS_INFO.RUNE_KNIGHT, CLASS_DIMENTION_INFO.CLASS_DIMENTION_3RD, 99, 200, 70, 130, 0, 100)]
        [InlineData(CLASS_INFO.SUMMONER, CLASS_DIMENTION_INFO.CLASS_DIMENTION_EACHTRANS2ND, 1, 200, 70, 130, 0, 48)]
        [InlineData(CLASS_INFO.DRAGON_KNIGHT, CLASS_DIMENTION_INFO.CLASS_DIMENTION_4TH, 200, 250, 50, 130, 100, 100)]
        public void SetClassInfo_GivesTierAndBounds(CLASS_INFO cls, CLASS_DIMENTION_INFO tier, int minLv, int maxLv, int maxJob, int maxStat, int maxAttr, int initialPoint)
        {
            var info = new RagClassInformation();
            info.SetClassInfo(cls);

            Assert.Equal(cls, info.Class);
            Assert.Equal(tier, info.ClassDimention);
            Assert.Equal((minLv, maxLv), (info.MinLevelBoundary, info.MaxLevelBoundary));
            Assert.Equal((1, maxJob), (info.MinJobLevelBoundary, info.MaxJobLevelBoundary));
            Assert.Equal((1, maxStat), (info.MinStatusBoundary, info.MaxStatusBoundary));
            Assert.Equal((0, maxAttr), (info.MinAttrStatusBoundary, info.MaxAttrStatusBoundary));
            Assert.Equal(initialPoint, info.InitialStatusPoint);
        }

        [Fact]
        public void GetClassImagePath_FourthTierByNumberThirdTierByName_UnmappedEmpty()
        {
            // The fourth-tier path uses a number and the third-tier path uses a class name. In
            // these two cases the bool picks the _m or _w suffix, and an undefined value such as
            // -1 gives an empty string.
            Assert.Equal("image/class/class_4/4252_m.gif", RagDoramInfo.ImageResourcePath.GetClassImagePath(CLASS_INFO.DRAGON_KNIGHT, true));
            Assert.Equal("image/class/class_3/class_rune_knight_w.gif", RagDoramInfo.ImageResourcePath.GetClassImagePath(CLASS_INFO.RUNE_KNIGHT, false));
            Assert.Equal("", RagDoramInfo.ImageResourcePath.GetClassImagePath((CLASS_INFO)(-1), true));
        }

        [Fact]
        public void GetStringValue_StaticAndExtension()
        {
            Assert.Equal("Sura", StringEnum.GetStringValue(CLASS_INFO.SURA));
            // The static call and the extension read the same attribute; MINSTREL's string differs
            // from its member name.
            Assert.Equal("Maestro", CLASS_INFO.MINSTREL.GetStringValue());
        }

        [Fact]
        public void ClassStringValues_AreDistinct()
        {
            // 선택 페이지는 버튼 Tag 를 문자열로 찾으므로 직업마다 달라야 한다
            var values = Enum.GetValues<CLASS_INFO>().Select(c => c.GetStringValue()).ToList();
            // Any two classes that share a string shrink the Distinct count and fail here.
            Assert.Equal(values.Count, values.Distinct().Count());
        }
    }
}
