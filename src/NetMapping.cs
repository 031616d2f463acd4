/*
 * Builds a lookup from each Opcode to the protobuf message class sent or received under it, so
 * code holding an Opcode can get the matching Type. The table is a public static dictionary shared
 * by all callers, and it stays empty until Init runs, so Init has to be called before any lookup.
 * Later calls return at once because the table already has entries. Request (C2S) and reply (S2C)
 * classes get separate entries under their own Opcodes, and a few server-to-client messages are
 * registered without a request partner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protobuf;

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

/// <summary>
/// 具体协议映射关系
/// 同一个Opcode配对使用
/// 必须与服务器匹配
/// </summary>
public class NetMapping
{
    /// <summary>
    /// 协议映射表
    /// key: Opcode
    /// value: 反射类型
    /// </summary>
    public static Dictionary<Opcode, Type> packetReflections = new Dictionary<Opcode, Type> { };

    /// <summary>
    /// 初始化网络通讯协议
    /// </summary>
    public static void Init()
    {
        //如果已经注册过了，则不再注册
        if (packetReflections.Count > 0) return;

        // Dictionary.Add throws ArgumentException when the key is already present, so each Opcode
        // may appear only once. A repeated Opcode would make Init throw partway through and leave
        // only the earlier entries. Because the guard above only checks Count > 0, a second Init
        // call would then return without adding the rest. The order of these lines has no effect
        // on lookups.
        packetReflections.Add(Opcode.LoginC2S, typeof(Login_C2S));
        packetReflections.Add(Opcode.LoginS2C, typeof(Login_S2C));
        packetReflections.Add(Opcode.SetGemDeckIdC2S, typeof(SetGemDeckId_C2S));
        packetReflections.Add(Opcode.SetGemDeckIdS2C, typeof(SetGemDeckId_S2C));
        packetReflections.Add(Opcode.MoveGemDeckC2S, typeof(MoveGemDeck_C2S));
        packetReflections.Add(Opcode.MoveGemDeckS2C, typeof(MoveGemDeck_S2C));
        // Opcode and class names need not match letter for letter (GmcommandC2S maps to
        // GMCommand_C2S). The pairing exists only through this line.
        packetReflections.Add(Opcode.GmcommandC2S, typeof(GMCommand_C2S));
        packetReflections.Add(Opcode.GmcommandS2C, typeof(GMCommand_S2C));
        packetReflections.Add(Opcode.LevelupGemC2S, typeof(LevelupGem_C2S));
        packetReflections.Add(Opcode.LevelupGemS2C, typeof(LevelupGem_S2C));
        packetReflections.Add(Opcode.GetFriendListC2S, typeof(GetFriendList_C2S));
        packetReflections.Add(Opcode.GetFriendListS2C, typeof(GetFriendList_S2C));
        packetReflections.Add(Opcode.GetBlockListC2S, typeof(GetBlockList_C2S));
        packetReflections.Add(Opcode.GetBlockListS2C, typeof(GetBlockList_S2C));
        packetReflections.Add(Opcode.FindFriendC2S, typeof(FindFriend_C2S));
        packetReflections.Add(Opcode.FindFriendS2C, typeof(FindFriend_S2C));
        packetReflections.Add(Opcode.GetFriendRequestListC2S, typeof(GetFriendRequestList_C2S));
        packetReflections.Add(Opcode.GetFriendRequestListS2C, typeof(GetFriendRequestList_S2C));
        packetReflections.Add(Opcode.FriendRequestC2S, typeof(FriendRequest_C2S));
        packetReflections.Add(Opcode.FriendRequestS2C, typeof(FriendRequest_S2C));
        packetReflections.Add(Opcode.FriendDeleteC2S, typeof(FriendDelete_C2S));
        packetReflections.Add(Opcode.FriendDeleteS2C, typeof(FriendDelete_S2C));
        packetReflections.Add(Opcode.FriendBlockC2S, typeof(FriendBlock_C2S));
        packetReflections.Add(Opcode.FriendBlockS2C, typeof(FriendBlock_S2C));
        packetReflections.Add(Opcode.FriendAddC2S, typeof(FriendAdd_C2S));
        packetReflections.Add(Opcode.FriendAddS2C, typeof(FriendAdd_S2C));
        packetReflections.Add(Opcode.FriendAcceptRequestC2S, typeof(FriendAcceptRequest_C2S));
        packetReflections.Add(Opcode.FriendAcceptRequestS2C, typeof(FriendAcceptRequest_S2C));
        packetReflections.Add(Opcode.GetRecommendFriendC2S, typeof(GetRecommendFriend_C2S));
        packetReflections.Add(Opcode.GetRecommendFriendS2C, typeof(GetRecommendFriend_S2C));
        packetReflections.Add(Opcode.SetNickNameC2S, typeof(SetNickName_C2S));
        packetReflections.Add(Opcode.SetNickNameS2C, typeof(SetNickName_S2C));
        // PushFriendRequestS2C has no C2S entry beside it. Only a receiving-side class is
        // registered for this Opcode.
        packetReflections.Add(Opcode.PushFriendRequestS2C, typeof(PushFriendRequest_S2C));
        // The store, battle pass and arena box exchanges below follow the usual pattern: the
        // request Opcode and its reply Opcode sit side by side, each mapped to its own class.
        packetReflections.Add(Opcode.GetStoreItemListC2S, typeof(GetStoreItemList_C2S));
        packetReflections.Add(Opcode.GetStoreItemListS2C, typeof(GetStoreItemList_S2C));
        packetReflections.Add(Opcode.BuyStoreItemC2S, typeof(BuyStoreItem_C2S));
        packetReflections.Add(Opcode.BuyStoreItemS2C, typeof(BuyStoreItem_S2C));
        packetReflections.Add(Opcode.GetBattlePassC2S, typeof(GetBattlePass_C2S));
        packetReflections.Add(Opcode.GetBattlePassS2C, typeof(GetBattlePass_S2C));
        packetReflections.Add(Opcode.BuyBattlePassC2S, typeof(BuyBattlePass_C2S));
        packetReflections.Add(Opcode.BuyBattlePassS2C, typeof(BuyBattlePass_S2C));
        packetReflections.Add(Opcode.TakeBattlePassItemC2S, typeof(TakeBattlePassItem_C2S));
        packetReflections.Add(Opcode.TakeBattlePassItemS2C, typeof(TakeBattlePassItem_S2C));
        packetReflections.Add(Opcode.BuyBattlePassLevelC2S, typeof(BuyBattlePassLevel_C2S));
        packetReflections.Add(Opcode.BuyBattlePassLevelS2C, typeof(BuyBattlePassLevel_S2C));
        packetReflections.Add(Opcode.UnLockArenaBoxC2S, typeof(UnLockArenaBox_C2S));
        packetReflections.Add(Opcode.UnLockArenaBoxS2C, typeof(UnLockArenaBox_S2C));
        packetReflections.Add(Opcode.TakeArenaBoxC2S, typeof(TakeArenaBox_C2S));
        packetReflections.Add(Opcode.TakeArenaBoxS2C, typeof(TakeArenaBox_S2C));
        // FamilyInfoS2C is registered without a C2S partner, and so is FamilyPlayerOnlineS2C
        // below.
        packetReflections.Add(Opcode.FamilyInfoS2C, typeof(FamilyInfo_S2C));
        packetReflections.Add(Opcode.FamilySearchC2S, typeof(FamilySearch_C2S));
        packetReflections.Add(Opcode.FamilySearchS2C, typeof(FamilySearch_S2C));
        packetReflections.Add(Opcode.FamilyPlayerOnlineS2C, typeof(FamilyPlayerOnline_S2C));
        packetReflections.Add(Opcode.FamilyCreateC2S, typeof(FamilyCreate_C2S));
        packetReflections.Add(Opcode.FamilyCreateS2C, typeof(FamilyCreate_S2C));
        packetReflections.Add(Opcode.FamilyFindC2S, typeof(FamilyFind_C2S));
        packetReflections.Add(Opcode.FamilyFindS2C, typeof(FamilyFind_S2C));
        packetReflections.Add(Opcode.FamilyJoinC2S, typeof(FamilyJoin_C2S));
        packetReflections.Add(Opcode.FamilyJoinS2C, typeof(FamilyJoin_S2C));
        packetReflections.Add(Opcode.FamilyGetChatC2S, typeof(FamilyGetChat_C2S));
        packetReflections.Add(Opcode.FamilyGetChatS2C, typeof(FamilyGetChat_S2C));
        packetReflections.Add(Opcode.FamilyStartChatC2S, typeof(FamilyStartChat_C2S));
        packetReflections.Add(Opcode.FamilyStartChatS2C, typeof(FamilyStartChat_S2C));
        packetReflections.Add(Opcode.FamilyStartDonateC2S, typeof(FamilyStartDonate_C2S));
        packetReflections.Add(Opcode.FamilyStartDonateS2C, typeof(FamilyStartDonate_S2C));
        packetReflections.Add(Opcode.FamilyQuitC2S, typeof(FamilyQuit_C2S));
        packetReflections.Add(Opcode.FamilyQuitS2C, typeof(FamilyQuit_S2C));
        packetReflections.Add(Opcode.FamilyAgreeJoinC2S, typeof(FamilyAgreeJoin_C2S));
        packetReflections.Add(Opcode.FamilyAgreeJoinS2C, typeof(FamilyAgreeJoin_S2C));
        packetReflections.Add(Opcode.FamilyKickUserC2S, typeof(FamilyKickUser_C2S));
        packetReflections.Add(Opcode.FamilyKickUserS2C, typeof(FamilyKickUser_S2C));
        packetReflections.Add(Opcode.FamilyTransLeaderC2S, typeof(FamilyTransLeader_C2S));
        packetReflections.Add(Opcode.FamilyTransLeaderS2C, typeof(FamilyTransLeader_S2C));
        packetReflections.Add(Opcode.FamilyGetDonateShopC2S, typeof(FamilyGetDonateShop_C2S));
        packetReflections.Add(Opcode.FamilyGetDonateShopS2C, typeof(FamilyGetDonateShop_S2C));
        packetReflections.Add(Opcode.FamilyBuyDonateShopC2S, typeof(FamilyBuyDonateShop_C2S));
        packetReflections.Add(Opcode.FamilyBuyDonateShopS2C, typeof(FamilyBuyDonateShop_S2C));
        // These two pairs resolve to the four classes in src/Protobuf/FamilyScoreShop.cs.
        // FamilyGetScoreShop_C2S carries no fields, while FamilyBuyScoreShop_C2S carries a single
        // shop id.
        packetReflections.Add(Opcode.FamilyGetScoreShopC2S, typeof(FamilyGetScoreShop_C2S));
        packetReflections.Add(Opcode.FamilyGetScoreShopS2C, typeof(FamilyGetScoreShop_S2C));
        packetReflections.Add(Opcode.FamilyBuyScoreShopC2S, typeof(FamilyBuyScoreShop_C2S));
        // A new message type needs its own Add line here. An Opcode left out has no entry, so the
        // dictionary holds no Type for it.
        packetReflections.Add(Opcode.FamilyBuyScoreShopS2C, typeof(FamilyBuyScoreShop_S2C));
    }
}
