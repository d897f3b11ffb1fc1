/*
 * Turns a class code into an "English · Chinese" display name. Codes 1 to 34 are named, and every
 * other code, including 0 and negatives, gives "None · 无职业".
 */
namespace RollOfTheScoutClient;

/// <summary>职业编码 → 中英名。</summary>
public static class ClassNames
{
    /// <summary>
    /// Unlike ClassIntroText, which returns an empty string for unknown codes, this always returns
    /// a non-empty name.
    /// </summary>
    public static string Describe(int code) => code switch
    {
        1 => "Explorer · 先驱",
        2 => "Leader · 领袖",
        3 => "Logistician · 后勤",
        4 => "Doctor · 医生",
        5 => "Assassin · 刺客",
        6 => "Pandora's Child · 潘多拉之子",
        7 => "Necromancer · 死灵法师",
        8 => "M · M",
        9 => "Savage · 野人",
        10 => "Scout · 童军",
        11 => "StandardBearer · 旗手",
        12 => "Dancer · 舞王",
        13 => "Daihao · 待皓",
        14 => "Saint · 圣人",
        15 => "Mage · 法师",
        16 => "Challenger · 挑战者",
        17 => "MasterChef · 特级厨师",
        18 => "Cook · 炊事员",
        19 => "Pacifist · 和平主义者",
        20 => "Hamster · 仓鼠",
        21 => "Firefighter · 救火队员",
        22 => "Narcissist · 自恋狂",
        23 => "LoneWolf · 独狼",
        24 => "Gunner · 炮手",
        25 => "Band · 乐队成员",
        26 => "MilesSoul · 迈尔斯残魂",
        27 => "Qu · 区",
        28 => "Astronaut · 太空人",
        29 => "Langwang · 榔王",
        30 => "Programmer · 程序员",
        31 => "ChaosEnderman · 混乱末影人",
        32 => "Gargoyle · 石像鬼",
        33 => "Alchemist · 炼金术士",
        34 => "Trickster · 捣蛋鬼",
        _ => "None · 无职业",
    };
}
