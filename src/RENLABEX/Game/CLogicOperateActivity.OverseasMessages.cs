/*
 * Connects the overseas activities to the network layer and takes them down again.
 * RegisterOverseasMsg registers one typed response callback per server protocol id on the shared
 * ATPackage instance, grouped by activity: celebration, lucky cards, treasure map, egg smashing
 * and return rewards. It also hands a further set of handlers to RegisterOverseasNewScriptsMsg.
 * ReleaseOverseasMsg unregisters the same handlers in the same order, so the two methods must be
 * changed together. ReleaseOverseasFunction resets the activity state and closes every UI logic
 * object that is open, setting each reference to null.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using UnityEngine;
using RENLABEX.Ui;
using LiteNet;
using ICSharpCode.SharpZipLib.Zip;



namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity : CLogicBase
    {
        #region 海外处理开启/关闭活动

        /// <summary>
        /// 注册海外跨服封包
        /// </summary>
        private void RegisterOverseasMsg()
        {
            // Each call pairs a message type, the protocol id cast from ProtocolId.Server and the
            // handler that receives the parsed message. The type argument, the id and the handler
            // all name the same packet number, as every entry here does. Any entry added, removed
            // or changed here needs the same change in ReleaseOverseasMsg.
            ATPackage.Instance.RegistResponseCallback<message.SCeleInfoResultMsg10006>((int)ProtocolId.Server.SCeleInfoResultMsg10006, HandleSServerCelebrationMsg);
            //某一件庆典的信息
            ATPackage.Instance.RegistResponseCallback<message.SUpdateCele1Msg10008>((int)ProtocolId.Server.SUpdateCele1Msg10008, HandlerSUpdateCele1Msg10008);
            //充值回馈领取结果
            ATPackage.Instance.RegistResponseCallback<message.SRechargeRewardResultMsg10012>((int)ProtocolId.Server.SRechargeRewardResultMsg10012, HandlerSRechargeRewardResultMsg10012);
            //烟花积分领取结果
            ATPackage.Instance.RegistResponseCallback<message.SReqIntegralRewardResultMsg10019>((int)ProtocolId.Server.SReqIntegralRewardResultMsg10019, HandlerSReqIntegralRewardResultMsg10019);
            //鸿运翻牌返回
            ATPackage.Instance.RegistResponseCallback<message.SUpdateCele3Msg10014>((int)ProtocolId.Server.SUpdateCele3Msg10014, HandlerSUpdateCele3Msg10014);
            //鸿运翻牌领取
            ATPackage.Instance.RegistResponseCallback<message.SUpdateCele4Msg10015>((int)ProtocolId.Server.SUpdateCele4Msg10015, HandlerSUpdateCele4Msg10015);
            //验证码返回
            ATPackage.Instance.RegistResponseCallback<message.SUpdateCele5Msg10016>((int)ProtocolId.Server.SUpdateCele5Msg10016, HandlerSUpdateCele5Msg10016);
            //庆典活动关闭
            ATPackage.Instance.RegistResponseCallback<message.SCloseCeleActMsg10017>((int)ProtocolId.Server.SCloseCeleActMsg10017, HandlerSCloseCeleActMsg10017);
            //烟花旅店奖励列表
            ATPackage.Instance.RegistResponseCallback<message.SFireWorksRewardListMsg10018>((int)ProtocolId.Server.SFireWorksRewardListMsg10018, HandlerSFireWorksRewardListMsg10018);
            //积分抽奖返回
            ATPackage.Instance.RegistResponseCallback<message.SupdateCele2Msg10020>((int)ProtocolId.Server.SupdateCele2Msg10020, HandlerSupdateCele2Msg10020);

            //幸运邮卡
            ATPackage.Instance.RegistResponseCallback<message.SAllLuckCarInfoToCMsg10029>((int)ProtocolId.Server.SAllLuckCarInfoToCMsg10029, HandlerSAllLuckCarInfoToCMsg10029);
            //使用幸运卡返回
            ATPackage.Instance.RegistResponseCallback<message.SUseLCardResultMsg10031>((int)ProtocolId.Server.SUseLCardResultMsg10031, HandlerSUseLCardResultMsg10031);
            //请求幸运车任务奖励返回
            ATPackage.Instance.RegistResponseCallback<message.SGetLuckCarRewardResultMsg10033>((int)ProtocolId.Server.SGetLuckCarRewardResultMsg10033, HandlerSGetLuckCarRewardResultMsg10033);

            //寻宝活动
            ATPackage.Instance.RegistResponseCallback<message.STreasureInfoResultMsg20002>((int)ProtocolId.Server.STreasureInfoResultMsg20002, HandlerSTreasureInfoResultMsg20002);
            //使用碎片返回
            ATPackage.Instance.RegistResponseCallback<message.SUsePuzzleDebrisResultMsg20004>((int)ProtocolId.Server.SUsePuzzleDebrisResultMsg20004, HandlerSUsePuzzleDebrisResultMsg20004);
            //寻宝图关闭
            ATPackage.Instance.RegistResponseCallback<message.SCloseTreasureMapMsg20007>((int)ProtocolId.Server.SCloseTreasureMapMsg20007, HandlerSCloseTreasureMapMsg20007);

            //砸蛋活动
            ATPackage.Instance.RegistResponseCallback<message.SSmashEggAllInfoMsg20009>((int)ProtocolId.Server.SSmashEggAllInfoMsg20009, HandlerSmashEggAllInfoMsg20009);
            //砸蛋活动静态表
            ATPackage.Instance.RegistResponseCallback<message.SEmashEggStaticInfoMsg20015>((int)ProtocolId.Server.SEmashEggStaticInfoMsg20015, HandlerSEmashEggStaticInfoMsg20015);
            //砸蛋更新
            ATPackage.Instance.RegistResponseCallback<message.SUpdateEggInfoMsg20011>((int)ProtocolId.Server.SUpdateEggInfoMsg20011, HandlerSUpdateEggInfoMsg20011);
            //使用改点卡返回
            ATPackage.Instance.RegistResponseCallback<message.SUseUpdateCardResultMsg20016>((int)ProtocolId.Server.SUseUpdateCardResultMsg20016, HandlerSUseUpdateCardResultMsg20016);
            //返回领取砸蛋点数奖励
            ATPackage.Instance.RegistResponseCallback<message.SReceiveEggPointReward20010>((int)ProtocolId.Server.SReceiveEggPointReward20010, HandlerSReceiveEggPointReward20010);
            //砸蛋活动关闭
            ATPackage.Instance.RegistResponseCallback<message.SCloseSmashEggMsg20014>((int)ProtocolId.Server.SCloseSmashEggMsg20014, HandlerSCloseSmashEggMsg20014);
            //返回砸蛋广播
            ATPackage.Instance.RegistResponseCallback<message.SGetSmashEggLogListResultMsg20024>((int)ProtocolId.Server.SGetSmashEggLogListResultMsg20024, HandlerSGetSmashEggLogListResultMsg20024);

            // Registers the further set of handlers between the egg-smashing group and the
            // return-reward group. ReleaseOverseasNewScriptsMsg, at the matching point in
            // ReleaseOverseasMsg, unregisters it.
            RegisterOverseasNewScriptsMsg();


            //回归返回基础信息
            ATPackage.Instance.RegistResponseCallback<message.SReturnRewardInfoMsg20041>((int)ProtocolId.Server.SReturnRewardInfoMsg20041, HandlerSReturnRewardInfoMsg20041);
            //回归任务返回任务
            ATPackage.Instance.RegistResponseCallback<message.SReturnTaskInfoMsg20042>((int)ProtocolId.Server.SReturnTaskInfoMsg20042, HandlerSReturnTaskInfoMsg20042);
            //领取回归奖励结果
            ATPackage.Instance.RegistResponseCallback<message.SReceiveReturnRewardResultMsg20044>((int)ProtocolId.Server.SReceiveReturnRewardResultMsg20044, HandlerSReceiveReturnRewardResultMsg20044);
            //使用回归码结果
            ATPackage.Instance.RegistResponseCallback<message.SUseOtherReturnCodeResultMsg20048>((int)ProtocolId.Server.SUseOtherReturnCodeResultMsg20048, HandlerSUseOtherReturnCodeResultMsg20048);
            //领取回归任务奖励结果
            ATPackage.Instance.RegistResponseCallback<message.SReceiveRTaskRewardResultMsg20046>((int)ProtocolId.Server.SReceiveRTaskRewardResultMsg20046, HandlerSReceiveRTaskRewardResultMsg20046);
        }

        /// <summary>
        /// 释放海外跨服封包
        /// </summary>
        private void ReleaseOverseasMsg()
        {
            // Matches RegisterOverseasMsg entry for entry, with the same message types, ids and
            // handler methods. The handlers are passed as method groups, so each removal names the
            // same method that was registered. This method does not remove an entry that was
            // registered without a counterpart here.
            ATPackage.Instance.UnregistResponseCallBack<message.SCeleInfoResultMsg10006>((int)ProtocolId.Server.SCeleInfoResultMsg10006, HandleSServerCelebrationMsg);
            //某一件庆典的信息
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateCele1Msg10008>((int)ProtocolId.Server.SUpdateCele1Msg10008, HandlerSUpdateCele1Msg10008);
            //充值回馈领取结果
            ATPackage.Instance.UnregistResponseCallBack<message.SRechargeRewardResultMsg10012>((int)ProtocolId.Server.SRechargeRewardResultMsg10012, HandlerSRechargeRewardResultMsg10012);
            //烟花积分领取结果
            ATPackage.Instance.UnregistResponseCallBack<message.SReqIntegralRewardResultMsg10019>((int)ProtocolId.Server.SReqIntegralRewardResultMsg10019, HandlerSReqIntegralRewardResultMsg10019);
            //鸿运翻牌返回
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateCele3Msg10014>((int)ProtocolId.Server.SUpdateCele3Msg10014, HandlerSUpdateCele3Msg10014);
            //鸿运翻牌领取
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateCele4Msg10015>((int)ProtocolId.Server.SUpdateCele4Msg10015, HandlerSUpdateCele4Msg10015);
            //验证码返回
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateCele5Msg10016>((int)ProtocolId.Server.SUpdateCele5Msg10016, HandlerSUpdateCele5Msg10016);
            //庆典活动关闭
            ATPackage.Instance.UnregistResponseCallBack<message.SCloseCeleActMsg10017>((int)ProtocolId.Server.SCloseCeleActMsg10017, HandlerSCloseCeleActMsg10017);
            //烟花旅店奖励列表
            ATPackage.Instance.UnregistResponseCallBack<message.SFireWorksRewardListMsg10018>((int)ProtocolId.Server.SFireWorksRewardListMsg10018, HandlerSFireWorksRewardListMsg10018);
            //积分抽奖返回
            ATPackage.Instance.UnregistResponseCallBack<message.SupdateCele2Msg10020>((int)ProtocolId.Server.SupdateCele2Msg10020, HandlerSupdateCele2Msg10020);

            //幸运邮卡
            ATPackage.Instance.UnregistResponseCallBack<message.SAllLuckCarInfoToCMsg10029>((int)ProtocolId.Server.SAllLuckCarInfoToCMsg10029, HandlerSAllLuckCarInfoToCMsg10029);
            //使用幸运卡返回
            ATPackage.Instance.UnregistResponseCallBack<message.SUseLCardResultMsg10031>((int)ProtocolId.Server.SUseLCardResultMsg10031, HandlerSUseLCardResultMsg10031);
            //请求幸运车任务奖励返回
            ATPackage.Instance.UnregistResponseCallBack<message.SGetLuckCarRewardResultMsg10033>((int)ProtocolId.Server.SGetLuckCarRewardResultMsg10033, HandlerSGetLuckCarRewardResultMsg10033);

            //寻宝活动
            ATPackage.Instance.UnregistResponseCallBack<message.STreasureInfoResultMsg20002>((int)ProtocolId.Server.STreasureInfoResultMsg20002, HandlerSTreasureInfoResultMsg20002);
            //使用碎片返回
            ATPackage.Instance.UnregistResponseCallBack<message.SUsePuzzleDebrisResultMsg20004>((int)ProtocolId.Server.SUsePuzzleDebrisResultMsg20004, HandlerSUsePuzzleDebrisResultMsg20004);
            //寻宝图关闭
            ATPackage.Instance.UnregistResponseCallBack<message.SCloseTreasureMapMsg20007>((int)ProtocolId.Server.SCloseTreasureMapMsg20007, HandlerSCloseTreasureMapMsg20007);

            //砸蛋活动
            ATPackage.Instance.UnregistResponseCallBack<message.SSmashEggAllInfoMsg20009>((int)ProtocolId.Server.SSmashEggAllInfoMsg20009, HandlerSmashEggAllInfoMsg20009);
            //砸蛋活动静态表
            ATPackage.Instance.UnregistResponseCallBack<message.SEmashEggStaticInfoMsg20015>((int)ProtocolId.Server.SEmashEggStaticInfoMsg20015, HandlerSEmashEggStaticInfoMsg20015);
            //砸蛋更新
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateEggInfoMsg20011>((int)ProtocolId.Server.SUpdateEggInfoMsg20011, HandlerSUpdateEggInfoMsg20011);
            //使用改点卡返回
            ATPackage.Instance.UnregistResponseCallBack<message.SUseUpdateCardResultMsg20016>((int)ProtocolId.Server.SUseUpdateCardResultMsg20016, HandlerSUseUpdateCardResultMsg20016);
            //返回领取砸蛋点数奖励
            ATPackage.Instance.UnregistResponseCallBack<message.SReceiveEggPointReward20010>((int)ProtocolId.Server.SReceiveEggPointReward20010, HandlerSReceiveEggPointReward20010);
            //砸蛋活动关闭
            ATPackage.Instance.UnregistResponseCallBack<message.SCloseSmashEggMsg20014>((int)ProtocolId.Server.SCloseSmashEggMsg20014, HandlerSCloseSmashEggMsg20014);
            //返回砸蛋广播
            ATPackage.Instance.UnregistResponseCallBack<message.SGetSmashEggLogListResultMsg20024>((int)ProtocolId.Server.SGetSmashEggLogListResultMsg20024, HandlerSGetSmashEggLogListResultMsg20024);

            // Counterpart of RegisterOverseasNewScriptsMsg, kept at the same position it has in
            // registration.
            ReleaseOverseasNewScriptsMsg();

            //回归返回基础信息
            ATPackage.Instance.UnregistResponseCallBack<message.SReturnRewardInfoMsg20041>((int)ProtocolId.Server.SReturnRewardInfoMsg20041, HandlerSReturnRewardInfoMsg20041);
            //回归任务返回任务
            ATPackage.Instance.UnregistResponseCallBack<message.SReturnTaskInfoMsg20042>((int)ProtocolId.Server.SReturnTaskInfoMsg20042, HandlerSReturnTaskInfoMsg20042);
            //领取回归奖励结果
            ATPackage.Instance.UnregistResponseCallBack<message.SReceiveReturnRewardResultMsg20044>((int)ProtocolId.Server.SReceiveReturnRewardResultMsg20044, HandlerSReceiveReturnRewardResultMsg20044);
            //使用回归码结果
            ATPackage.Instance.UnregistResponseCallBack<message.SUseOtherReturnCodeResultMsg20048>((int)ProtocolId.Server.SUseOtherReturnCodeResultMsg20048, HandlerSUseOtherReturnCodeResultMsg20048);
            //领取回归任务奖励结果
            ATPackage.Instance.UnregistResponseCallBack<message.SReceiveRTaskRewardResultMsg20046>((int)ProtocolId.Server.SReceiveRTaskRewardResultMsg20046, HandlerSReceiveRTaskRewardResultMsg20046);

        }
        /// <summary>
        /// 释放海外跨服玩法
        /// </summary>
        private void ReleaseOverseasFunction()
        {
            // Clears the celebration flag and data first, then closes the three celebration
            // windows.
            m_bIsCelebrationOpen = false;
            m_fireworkCelebrationInfo = null;
            // Each UI logic object is closed and then set to null. Because of the null checks,
            // calling this method a second time skips objects that are already released. The same
            // close-then-null pattern repeats for every activity below.
            if (m_celebrationLogic != null)
            {
                m_celebrationLogic.Close();
                m_celebrationLogic = null;
            }
            if (m_celebrationRankLogic != null)
            {
                m_celebrationRankLogic.Close();
                m_celebrationRankLogic = null;
            }

            if (m_celebrationGetMutiItemLogic != null)
            {
                m_celebrationGetMutiItemLogic.Close();
                m_celebrationGetMutiItemLogic = null;
            }

            //寻龙游戏清除
            m_YlylcdInfo = null;
            // The bag-update handler is detached only when ItemLogic exists. It is removed
            // together with the m_YlylcdInfo reset, before that activity's two windows are closed.
            if (moudlePlay.ItemLogic != null)
            {
                moudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            }


            if (m_YlylcdLogic != null)
            {
                m_YlylcdLogic.Close();
                m_YlylcdLogic = null;
            }
            if (m_YlylcdResultLogic != null)
            {
                m_YlylcdResultLogic.Close();
                m_YlylcdResultLogic = null;
            }

            //寻宝活动清除
            m_treasureMapInfo = null;
            // The treasure map data is dropped before its window is closed.
            if (m_treasureMapLogic != null)
            {
                m_treasureMapLogic.Close();
                m_treasureMapLogic = null;
            }
            //砸蛋
            if (m_smashEggsLogic != null)
            {
                m_smashEggsLogic.Close();
                m_smashEggsLogic = null;
            }
            if (m_smashEggSubdueLogic != null)
            {
                m_smashEggSubdueLogic.Close();
                m_smashEggSubdueLogic = null;
            }
            // The egg-smashing data is cleared after both of its windows are closed.
            m_smashEggsInfo = null;


            //超值兑换清除
            OverseasOperateActivityRelease();


            //回归
            if (m_uiPlayerReturnLogic != null) { m_uiPlayerReturnLogic.Close(); m_uiPlayerReturnLogic = null; }
            // The return-event windows follow the same close-then-null pattern, written on single
            // lines.
            if (m_uiBackflowActivityLogic != null) { m_uiBackflowActivityLogic.Close(); m_uiBackflowActivityLogic = null; }
            if (m_uiRecallFriendLogic != null) { m_uiRecallFriendLogic.Close(); m_uiRecallFriendLogic = null; }
            // The return-reward data is dropped last, after all of its windows are closed.
            m_backflowReturnInfo = null;
        }
        #endregion
    }
}
