/*
 * Holds one skill level's display data: IDs, name, detail text, minimum and maximum damage formula
 * strings, and an image. The copy constructor copies each member, and skill_image ends up
 * referring to the same ImageSource object.
 */
using System.Windows.Media;

namespace RagDoram
{
    /// <summary>
    /// skill_formula 와 skill_info 를 합친 한 행 (스킬 레벨별 최소/최대 데미지 공식)
    /// </summary>
    public class SkillDamage
    {
        public int skill_id { get; set; }
        public int skill_level { get; set; }
        public string skill_name { get; set; }
        public string skill_detail { get; set; }
        public string skill_formula_min { get; set; }
        public string skill_formula_max { get; set; }
        public ImageSource skill_image { get; set; }

        public SkillDamage()
        {
        }

        /// <summary>
        /// The two objects share no mutable state except skill_image, which is a reference type.
        /// </summary>
        public SkillDamage(SkillDamage other)
        {
            skill_id = other.skill_id;
            skill_level = other.skill_level;
            skill_name = other.skill_name;
            skill_detail = other.skill_detail;
            skill_formula_min = other.skill_formula_min;
            skill_formula_max = other.skill_formula_max;
            skill_image = other.skill_image;
        }
    }
}
