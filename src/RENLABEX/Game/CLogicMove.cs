/*
 * Applies server movement messages to sprite controllers and reports the local player's position
 * back. Create registers eight handlers with ATPackage by message id, and Release unregisters the
 * same pairs. Each handler finds the sprite or controller in m_iMoudlePlay.World by spriteId,
 * places the server x/y on the ground plane as (x, 0, y), and calls ApplyControl with a control
 * type and an object[] of arguments. The RefValueType boxes and argument arrays are fields reused
 * across messages, so a later message overwrites values an earlier ApplyControl received.
 * SyncToServer converts the controller position with MapConfig.ToServer and sends a CMoveSynMsg18.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Map;
using RENLABEX.Net;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CLogicMove : CLogicBase
    {
        /// <summary>
        /// Play module supplied by the constructor. It provides World for every sprite and
        /// controller lookup and Master.NetGame for sending.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Output buffer for MapConfig.ToServer in SyncToServer, reused on every sync.
        /// </summary>
        private Vector3 m_vTmpPos;
        private RefValueType<Vector3> m_refVetor = new RefValueType<Vector3>();
        private RefValueType<float> m_refFloat = new RefValueType<float>();
        private object[] m_Values = new object[2];
        private object[] m_ltVectors = new object[1];
        private object[] m_FlushPoss = new object[1];
        private RefValueType<Vector3> m_refVector = new RefValueType<Vector3>();
        private object[] m_Dirs = new object[1];
        private RefValueType<float> m_refDir = new RefValueType<float>();
        private RefValueType<Vector3> m_refTempPos = new RefValueType<Vector3>();
        private message.Vector2Msg m_emptyBasePos = new message.Vector2Msg();
        /// <summary>
        /// Two-slot [direction, position] array shared by HandleMsgSpriteStop, HandleDirectionMove
        /// and HandleDirectionStop.
        /// </summary>
        private object[] m_Vecs = new object[2];

        public CLogicMove(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Create()
        {
            base.Create();
            // Handlers are keyed by message id. Each id here must pair with the same message type
            // and handler in Release.
            ATPackage.Instance.RegistResponseCallback(21, new Action<message.BMoveStopMsg21>(HandleMsgSpriteStop));
            ATPackage.Instance.RegistResponseCallback(27, new Action<message.SForceStopMsg27>(HandleMsgSpriteForceStop));
            ATPackage.Instance.RegistResponseCallback(20, new Action<message.BMoveSynMsg20>(HandleMsgSpriteMove));
            ATPackage.Instance.RegistResponseCallback(47, new Action<message.BFlushSpritePosMsg47>(HandleFlushSpritePos));
            ATPackage.Instance.RegistResponseCallback(581, new Action<message.BDirMoveSynMsg581>(HandleDirectionMove));
            ATPackage.Instance.RegistResponseCallback(583, new Action<message.BDirMoveStopMsg583>(HandleDirectionStop));
            ATPackage.Instance.RegistResponseCallback(643, new Action<message.BSkillShiftMoveMsg643>(HandleSkillShiftMove));
            ATPackage.Instance.RegistResponseCallback(644, new Action<message.BSkillShiftStopMsg644>(HandleSkillShiftStop));
        }

        public override void Release()
        {
            base.Release();
            // Fresh Action instances are passed here; C# delegates compare equal by target and
            // method, so each matches the one built in Create.
            ATPackage.Instance.UnregistResponseCallBack(21, new Action<message.BMoveStopMsg21>(HandleMsgSpriteStop));
            ATPackage.Instance.UnregistResponseCallBack(27, new Action<message.SForceStopMsg27>(HandleMsgSpriteForceStop));
            ATPackage.Instance.UnregistResponseCallBack(20, new Action<message.BMoveSynMsg20>(HandleMsgSpriteMove));
            ATPackage.Instance.UnregistResponseCallBack(47, new Action<message.BFlushSpritePosMsg47>(HandleFlushSpritePos));
            ATPackage.Instance.UnregistResponseCallBack(581, new Action<message.BDirMoveSynMsg581>(HandleDirectionMove));
            ATPackage.Instance.UnregistResponseCallBack(583, new Action<message.BDirMoveStopMsg583>(HandleDirectionStop));
            ATPackage.Instance.UnregistResponseCallBack(643, new Action<message.BSkillShiftMoveMsg643>(HandleSkillShiftMove));
            ATPackage.Instance.UnregistResponseCallBack(644, new Action<message.BSkillShiftStopMsg644>(HandleSkillShiftStop));
        }

        /// <summary>
        /// Stops a sprite. The cast to CRoamSprite throws if GetSprite returns a sprite of another
        /// type.
        /// </summary>
        public void HandleMsgSpriteStop(message.BMoveStopMsg21 msg)
        {
            CRoamSprite aSprite = (CRoamSprite)m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (aSprite != null)
            {
                // The server position stays in server coordinates in pos. Only unitypos, the
                // converted copy, is used for the distance test.
                Vector3 pos = new Vector3(msg.pos.x, 0, msg.pos.y);

                //和服务器的位置是否足够近，如果非常近
                //则直接处理移动停止
                Vector3 unitypos = m_iMoudlePlay.World.GetUnityPosByServer(pos);
                Vector3 p = aSprite.Position;
                // The client height is zeroed so only horizontal distance is compared.
                p.y = 0;
                // Within 0.2 units the sprite stops where it is. Farther away, the Stop carries
                // the direction and the unconverted server position.
                if (Vector3.Distance(unitypos, p) < 0.2)
                {
                    aSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Stop);
                }
                else
                {
                    // Argument order is [direction, position]. This is the reverse of the
                    // ForcePosition layout in HandleMsgSpriteForceStop.
                    m_refDir.Assign(msg.dir);
                    m_Vecs[0] = m_refDir;
                    m_refVetor.Assign(pos);
                    m_Vecs[1] = m_refVetor;
                    aSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Stop, m_Vecs);
                }
            }
        }

        /// <summary>
        /// Forces a position only on controllers that are CPlayerController. The as-cast gives null
        /// for any other controller, and the message is then ignored.
        /// </summary>
        public void HandleMsgSpriteForceStop(message.SForceStopMsg27 msg)
        {
            CPlayerController aController = m_iMoudlePlay.World.GetController(msg.spriteId) as CPlayerController;
            if (aController != null)
            {
                Vector3 pos = Vector3.zero;
                // ToClient writes the converted position into pos through the ref argument.
                MapConfig.Instance.ToClient(new Vector3(msg.pos.x, 0, msg.pos.y), ref pos);
                m_refVetor.Assign(pos);
                m_refFloat.Assign(msg.dir);
                // ForcePosition expects [position, direction], the opposite order to Stop.
                m_Values[0] = m_refVetor;
                m_Values[1] = m_refFloat;
                aController.ApplyControl(CControllerBase.E_ControlType.ForcePosition, m_Values);
            }
        }

        /// <summary>
        /// Turns the message's point list into a client-space path and applies it as a Move. An
        /// empty posList produces an empty path list.
        /// </summary>
        public void HandleMsgSpriteMove(message.BMoveSynMsg20 msg)
        {
            CRoamSprite aSprite = (CRoamSprite)m_iMoudlePlay.World.GetSprite(msg.spriteId);
            if (aSprite == null) return;

            Vector3 pos = Vector3.zero;
            // A new list is built for every message because m_ltVectors only holds a reference to
            // it.
            List<Vector3> ltPath = new List<Vector3>();
            for (int i = 0; i < msg.posList.Count; i++)
            {
                // pos is a Vector3 struct, so Add stores a copy, and reusing the one variable for
                // every point keeps the points distinct.
                MapConfig.Instance.ToClient(new Vector3(msg.posList[i].x, 0, msg.posList[i].y), ref pos);
                ltPath.Add(pos);
            }

            // A move message stops the running skill of any other sprite. The local player's skill
            // is not stopped here.
            if (aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
            {
                aSprite.MechSkill.StopSkill();
            }
            CRoamController aController = m_iMoudlePlay.World.GetController(aSprite.SpriteId) as CRoamController;
            if (aController != null)
            {
                // The previous path is cleared and Dir is set before Move is applied with the new
                // points.
                aController.ClearMovePath();
                aController.Dir = msg.dir;
                m_ltVectors[0] = ltPath;
                aController.ApplyControl(CControllerBase.E_ControlType.Move, m_ltVectors);
            }
        }

        /// <summary>
        /// Teleports the controller to the converted position. TransPosition takes a single
        /// position argument, so no direction is passed.
        /// </summary>
        private void HandleFlushSpritePos(message.BFlushSpritePosMsg47 msg)
        {
            CControllerBase aController = m_iMoudlePlay.World.GetController(msg.spriteId) as CControllerBase;
            if (aController != null)
            {
                Vector3 pos = Vector3.zero;
                MapConfig.Instance.ToClient(new Vector3(msg.pos.x, 0, msg.pos.y), ref pos);
                m_refVector.Assign(pos);
                m_FlushPoss[0] = m_refVector;
                aController.ApplyControl(CControllerBase.E_ControlType.TransPosition, m_FlushPoss);
            }
        }

        private void HandleDirectionMove(message.BDirMoveSynMsg581 msg)
        {
            int iSpriteId = msg.spriteId;
            CControllerBase aController = m_iMoudlePlay.World.GetController(iSpriteId);
            if (aController != null)
            {
                // With no start point, only [direction] is passed. Otherwise [direction, start
                // position] is passed through the shared m_Vecs.
                if (msg.basePos == m_emptyBasePos)
                {
                    //如果没有起点信息
                    m_refDir.Assign(msg.dir);
                    m_Dirs[0] = m_refDir;
                    aController.ApplyControl(CControllerBase.E_ControlType.DriMove, m_Dirs);
                }
                else
                {
                    // The start position keeps server coordinates (x to x, y to z, height 0);
                    // ToClient is not applied here.
                    Vector3 pos = Vector3.zero;
                    pos.x = msg.basePos.x;
                    pos.z = msg.basePos.y;

                    m_refDir.Assign(msg.dir);
                    m_Vecs[0] = m_refDir;
                    m_refTempPos.Assign(pos);
                    m_Vecs[1] = m_refTempPos;
                    aController.ApplyControl(CControllerBase.E_ControlType.DriMove, m_Vecs);
                }
            }
        }

        private void HandleDirectionStop(message.BDirMoveStopMsg583 msg)
        {
            int iSpriteId = msg.spriteId;
            CControllerBase aController = m_iMoudlePlay.World.GetController(iSpriteId);
            if (aController != null)
            {
                // The stop target is passed in server coordinates, in the same [direction,
                // position] layout as the far case of HandleMsgSpriteStop.
                Vector3 pos = new Vector3(msg.targetPos.x, 0, msg.targetPos.y);
                m_refDir.Assign(msg.dir);
                m_Vecs[0] = m_refDir;
                m_refTempPos.Assign(pos);
                m_Vecs[1] = m_refTempPos;
                aController.ApplyControl(CControllerBase.E_ControlType.Stop, m_Vecs);
            }
        }

        /// <summary>
        /// Unlike the direction handlers, the target is converted to client space and then passed
        /// through CEngineTools.GetScenePos.
        /// </summary>
        private void HandleSkillShiftMove(message.BSkillShiftMoveMsg643 msg)
        {
            int iSpriteId = msg.spriteId;
            CControllerBase aController = m_iMoudlePlay.World.GetController(iSpriteId);
            if (aController != null)
            {
                Vector3 pos = new Vector3(msg.targetPos.x, 0, msg.targetPos.y);
                MapConfig.Instance.ToClient(pos, ref pos);
                pos = CEngineTools.GetScenePos(pos, true);
                m_refTempPos.Assign(pos);
                // msg.time is divided by 1000, so 250 becomes 0.25. Arguments are [duration,
                // target, action] in a new array built per call.
                m_refFloat.Assign(msg.time / 1000f);
                aController.ApplyControl(CControllerBase.E_ControlType.ShiftMove, new object[] { m_refFloat, m_refTempPos, msg.action });
            }
        }

        private void HandleSkillShiftStop(message.BSkillShiftStopMsg644 msg)
        {

        }

        /// <summary>
        /// Sends the local player's current position. It does nothing when there is no local player
        /// or MapConfig has no instance.
        /// </summary>
        public void SyncToServer()
        {
            if (m_iMoudlePlay.World.Self == null
                || MapConfig.Instance == null)
            {
                return;
            }
            // This conversion reverses the handlers' mapping: client position to server space,
            // then x and z go out as the message's x and y.
            MapConfig.Instance.ToServer(m_iMoudlePlay.World.SelfController.Position, ref m_vTmpPos);
            message.CMoveSynMsg18 msg = new message.CMoveSynMsg18();
            msg.targetPos = new message.Vector2Msg();
            msg.targetPos.x = m_vTmpPos.x;
            msg.targetPos.y = m_vTmpPos.z;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }
    }
}
