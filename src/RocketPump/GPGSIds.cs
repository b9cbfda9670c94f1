/*
 * Holds fixed string identifiers as public constants: forty-two achievement keys and one
 * leaderboard key, reached through a static class with no instance, state or methods, so callers
 * simply read a field by name wherever an identifier is needed.
 */
namespace RocketPump
{
    /// <summary>
    /// Every member is a const, so C# copies each value into any assembly that references it at
    /// build time; a changed value only reaches those assemblies once they are rebuilt.
    /// </summary>
    public static class GPGSIds
    {
        /// <summary>
        /// Each achievement field is named achievement_ plus a lowercase key, and its value repeats
        /// that key in upper case after a shared fixed prefix; callers compile against the field
        /// name, so renaming a field breaks them even if the value stays the same.
        /// </summary>
        public const string achievement_acrophobia_indication = "YOUR_ACHIEVEMENT_ID_ACROPHOBIA_INDICATION";
        public const string achievement_learn_to_fly = "YOUR_ACHIEVEMENT_ID_LEARN_TO_FLY";
        public const string achievement_sky_tarzan = "YOUR_ACHIEVEMENT_ID_SKY_TARZAN";
        public const string achievement_intern_explorer = "YOUR_ACHIEVEMENT_ID_INTERN_EXPLORER";
        public const string achievement_junior_explorer = "YOUR_ACHIEVEMENT_ID_JUNIOR_EXPLORER";
        public const string achievement_can_you_do_this = "YOUR_ACHIEVEMENT_ID_CAN_YOU_DO_THIS";
        public const string achievement_alien_maniac = "YOUR_ACHIEVEMENT_ID_ALIEN_MANIAC";
        public const string achievement_bird_crusher = "YOUR_ACHIEVEMENT_ID_BIRD_CRUSHER";
        public const string achievement_alien_crusher = "YOUR_ACHIEVEMENT_ID_ALIEN_CRUSHER";
        public const string achievement_bird_maniac = "YOUR_ACHIEVEMENT_ID_BIRD_MANIAC";
        public const string achievement_boss_subscriber = "YOUR_ACHIEVEMENT_ID_BOSS_SUBSCRIBER";
        public const string achievement_intimate_with_boss = "YOUR_ACHIEVEMENT_ID_INTIMATE_WITH_BOSS";
        public const string achievement_power_up_observer = "YOUR_ACHIEVEMENT_ID_POWER_UP_OBSERVER";
        public const string achievement_guru_the_explorer = "YOUR_ACHIEVEMENT_ID_GURU_THE_EXPLORER";
        public const string achievement_influencer = "YOUR_ACHIEVEMENT_ID_INFLUENCER";
        public const string achievement_astronout = "YOUR_ACHIEVEMENT_ID_ASTRONOUT";
        public const string achievement_senior_explorer = "YOUR_ACHIEVEMENT_ID_SENIOR_EXPLORER";
        public const string achievement_collector = "YOUR_ACHIEVEMENT_ID_COLLECTOR";
        public const string achievement_rich_collector = "YOUR_ACHIEVEMENT_ID_RICH_COLLECTOR";
        /// <summary>
        /// Here the key itself starts with achievement, so the word appears twice in the field name
        /// and once after the prefix in the value.
        /// </summary>
        public const string achievement_achievement_guru = "YOUR_ACHIEVEMENT_ID_ACHIEVEMENT_GURU";
        public const string achievement_power_up_lover = "YOUR_ACHIEVEMENT_ID_POWER_UP_LOVER";
        public const string achievement_junior_collector = "YOUR_ACHIEVEMENT_ID_JUNIOR_COLLECTOR";
        public const string achievement_newbie_collector = "YOUR_ACHIEVEMENT_ID_NEWBIE_COLLECTOR";
        public const string achievement_experience_pilot = "YOUR_ACHIEVEMENT_ID_EXPERIENCE_PILOT";
        public const string achievement_pro_pilot = "YOUR_ACHIEVEMENT_ID_PRO_PILOT";
        public const string achievement_hmmm_fly = "YOUR_ACHIEVEMENT_ID_HMMM_FLY";
        public const string achievement_tough_pilot = "YOUR_ACHIEVEMENT_ID_TOUGH_PILOT";
        public const string achievement_alien_predator = "YOUR_ACHIEVEMENT_ID_ALIEN_PREDATOR";
        public const string achievement_first_launch = "YOUR_ACHIEVEMENT_ID_FIRST_LAUNCH";
        public const string achievement_power_up_addict = "YOUR_ACHIEVEMENT_ID_POWER_UP_ADDICT";
        public const string achievement_master_collector = "YOUR_ACHIEVEMENT_ID_MASTER_COLLECTOR";
        public const string achievement_millenial = "YOUR_ACHIEVEMENT_ID_MILLENIAL";
        public const string achievement_newbie_pilot = "YOUR_ACHIEVEMENT_ID_NEWBIE_PILOT";
        public const string achievement_power_up = "YOUR_ACHIEVEMENT_ID_POWER_UP";
        public const string achievement_explorer = "YOUR_ACHIEVEMENT_ID_EXPLORER";
        public const string achievement_meet_the_boss = "YOUR_ACHIEVEMENT_ID_MEET_THE_BOSS";
        public const string achievement_power_up_fans = "YOUR_ACHIEVEMENT_ID_POWER_UP_FANS";
        public const string achievement_bird_predator = "YOUR_ACHIEVEMENT_ID_BIRD_PREDATOR";
        public const string achievement_acrophobia = "YOUR_ACHIEVEMENT_ID_ACROPHOBIA";
        public const string achievement_not_so_newbie_pilot = "YOUR_ACHIEVEMENT_ID_NOT_SO_NEWBIE_PILOT";
        public const string achievement_social_media_maniac = "YOUR_ACHIEVEMENT_ID_SOCIAL_MEDIA_MANIAC";
        /// <summary>
        /// The only leaderboard entry uses a leaderboard_ name and its own value prefix; it sits
        /// among the achievement fields, so declaration order implies no grouping and code must
        /// pick entries by name.
        /// </summary>
        public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID_HIGH_SCORE";
        /// <summary>
        /// Any new achievement should follow the same name-to-value pattern as the fields above.
        /// </summary>
        public const string achievement_pro_explorer = "YOUR_ACHIEVEMENT_ID_PRO_EXPLORER";
    }
}
