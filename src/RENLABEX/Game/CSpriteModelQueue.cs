/*
 * Applies queued sprite avatars spaced one second apart instead of all at once. AddQueue enqueues
 * a sprite and switches the queue on. Update adds up frame time only while the queue is on. At
 * each full second, ShowModel dequeues sprites until one has a model component, applies its avatar
 * and stops, and it switches the queue off once it is empty. Release drops pending sprites and the
 * timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CSpriteModelQueue
    {
        private CWorldPlay m_aWorldPlay;
        //切换武器动作间隔时间
        private const float Const_Dequeue_Time = 1f;
        //所有延时显示特效的列表
        private Queue<CSprite> m_queShowSprite = new Queue<CSprite>();
        //计时器
        private float m_fTickTime;
        //可使用标志位
        private bool m_bOpen;
        //精灵Id--模型的字典
        private Dictionary<int, CSprite> m_mapSprite = new Dictionary<int, CSprite>();

        public CSpriteModelQueue(CWorldPlay aWorld)
        {
            m_aWorldPlay = aWorld;
        }

        //释放内存
        public void Release()
        {
            m_queShowSprite.Clear();
            m_fTickTime = 0f;
            m_bOpen = false;
        }

        //每次刷新的时候，都要告诉列表，搞世界的精灵列表
        public void Update(float fDeltaTime)
        {
            if (!m_bOpen)
            {
                return;
            }
            m_fTickTime += fDeltaTime;
            if (m_fTickTime >= Const_Dequeue_Time)
            {
                ShowModel();
                // The timer is reset to zero rather than reduced by one second, so any extra frame
                // time past the second is dropped.
                m_fTickTime = 0f;
            }
        }

        //添加一个因为动作升级而等待展示的显示
        public void AddQueue(CSprite aWillShowSprite)
        {
            m_bOpen = true;
            m_queShowSprite.Enqueue(aWillShowSprite);
        }

        //展示模型
        private void ShowModel()
        {
            if (m_queShowSprite == null)
            {
                m_bOpen = false;
                return;
            }
            if (m_queShowSprite.Count > 0)
            {
                // Sprites without a model component are discarded here, so one tick can use up
                // several entries but applies at most one avatar. Three queued sprites that all
                // have models appear at one, two and three seconds.
                while (m_queShowSprite.Count > 0)
                {
                    CSprite aSprite = m_queShowSprite.Dequeue();
                    if (aSprite.ModelComponent != null)
                    {
                        aSprite.ModelComponent.ApplyAvatar();
                        break;
                    }
                }
            }
            if (m_queShowSprite.Count <= 0)
            {
                m_bOpen = false;
            }
        }
    }
}
