/*
 * Declares four protobuf enums, ChannelID, CURRENCY, ErrorCode and ChatType, each with explicit
 * numbers and an OriginalName attribute that keeps the schema's spelling. Protobuf writes an enum
 * as its number, so stored or exchanged messages keep their meaning only while the numbers stay
 * fixed; the C# names can change without affecting them. Google.Protobuf reads OriginalName when
 * it needs the schema's name, as in JSON text. Every enum here starts at zero, which is also what
 * default() yields.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {
    /// <summary>
    /// Only two channels; renaming Gm changes the C# side but not its wire value of 1.
    /// </summary>
    public enum ChannelID  {
        [pbr::OriginalName("CHANNEL_BEGIN")] ChannelBegin = 0,
        [pbr::OriginalName("GM")] Gm = 1,
    }
    /// <summary>
    /// Begin holds zero, so default(CURRENCY) is Begin rather than any of the seven currencies
    /// numbered 1 to 7.
    /// </summary>
    public enum CURRENCY  {
        [pbr::OriginalName("CURRENCY_BEGIN")] Begin = 0,
        [pbr::OriginalName("MONEY")] Money = 1,
        [pbr::OriginalName("GOLD")] Gold = 2,
        [pbr::OriginalName("RMB")] Rmb = 3,
        [pbr::OriginalName("GEM")] Gem = 4,
        [pbr::OriginalName("BOX")] Box = 5,
        [pbr::OriginalName("ARENAEXP")] Arenaexp = 6,
        [pbr::OriginalName("DONATE")] Donate = 7,
    }
    /// <summary>
    /// Success is zero, so default(ErrorCode) means success; failures run from 1 to 31 without
    /// gaps, and a new code needs an unused number because protobuf tells codes apart only by
    /// number.
    /// </summary>
    public enum ErrorCode  {
        [pbr::OriginalName("Success")] Success = 0,
        [pbr::OriginalName("ChannelId_NoExist")] ChannelIdNoExist = 1,
        [pbr::OriginalName("UserName_Invalid")] UserNameInvalid = 2,
        [pbr::OriginalName("UserPassWord_Invalid")] UserPassWordInvalid = 3,
        [pbr::OriginalName("Unknow_Error")] UnknowError = 4,
        [pbr::OriginalName("Input_Invalid")] InputInvalid = 5,
        [pbr::OriginalName("Timeout")] Timeout = 6,
        [pbr::OriginalName("SessionKey_Invalid")] SessionKeyInvalid = 7,
        [pbr::OriginalName("Login_NoUser")] LoginNoUser = 8,
        [pbr::OriginalName("NotEnough_Money")] NotEnoughMoney = 9,
        [pbr::OriginalName("NotEnough_Gold")] NotEnoughGold = 10,
        [pbr::OriginalName("NotEnough_Gem")] NotEnoughGem = 11,
        [pbr::OriginalName("NotFound_Friend")] NotFoundFriend = 12,
        [pbr::OriginalName("Already_Friend")] AlreadyFriend = 13,
        [pbr::OriginalName("InBlock_Friend")] InBlockFriend = 14,
        [pbr::OriginalName("Max_Friend")] MaxFriend = 15,
        [pbr::OriginalName("Max_NickName")] MaxNickName = 16,
        [pbr::OriginalName("Invalid_NickName")] InvalidNickName = 17,
        [pbr::OriginalName("Max_StoreLimit")] MaxStoreLimit = 18,
        [pbr::OriginalName("NotEnough_StoreBuy")] NotEnoughStoreBuy = 19,
        [pbr::OriginalName("NotOpen_PassPort")] NotOpenPassPort = 20,
        [pbr::OriginalName("Already_PassPort")] AlreadyPassPort = 21,
        [pbr::OriginalName("NeedVip_PassPortTakeItem")] NeedVipPassPortTakeItem = 22,
        [pbr::OriginalName("NeedLevel_PassPortTakeItem")] NeedLevelPassPortTakeItem = 23,
        [pbr::OriginalName("Already_PassPortTakeItem")] AlreadyPassPortTakeItem = 24,
        [pbr::OriginalName("Invalid_PassPortBuyLevel")] InvalidPassPortBuyLevel = 25,
        [pbr::OriginalName("HasUnlock_ArenaBox")] HasUnlockArenaBox = 26,
        [pbr::OriginalName("OtherUnlocking_ArenaBox")] OtherUnlockingArenaBox = 27,
        [pbr::OriginalName("NotTimeTake_ArenaBox")] NotTimeTakeArenaBox = 28,
        [pbr::OriginalName("NotEnough_Level")] NotEnoughLevel = 29,
        [pbr::OriginalName("AlreadyIn_Family")] AlreadyInFamily = 30,
        [pbr::OriginalName("NotExist_Family")] NotExistFamily = 31,
    }
    /// <summary>
    /// The ChatType_ prefix appears only in OriginalName; the C# names drop it, so match schema
    /// text by number or by original name.
    /// </summary>
    public enum ChatType  {
        [pbr::OriginalName("ChatType_Begin")] Begin = 0,
        [pbr::OriginalName("ChatType_Text")] Text = 1,
        [pbr::OriginalName("ChatType_DonateGem")] DonateGem = 2,
        [pbr::OriginalName("ChatType_System")] System = 3,
        [pbr::OriginalName("ChatType_Join")] Join = 4,
    }
}
