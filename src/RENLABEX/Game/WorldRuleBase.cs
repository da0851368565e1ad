namespace RENLABEX.Game
{
    /// <summary>
    /// 世界规则
    /// </summary>
    public class WorldRuleBase
    {
        /// <summary>
        /// 引用世界
        /// </summary>
        private CWorldPlay _world;
        /// <summary>
        /// 引用世界
        /// </summary>
        public CWorldPlay World
        {
            get
            {
                return this._world;
            }
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="world">引用世界.</param>
        public WorldRuleBase(CWorldPlay world)
        {
            this._world = world;
        }

        /// <summary>
        /// 场景初始化开始
        /// </summary>
        public virtual void SceneInitStart()
        {

        }

        /// <summary>
        /// 场景初始化完成
        /// </summary>
        public virtual void SceneInitFinish()
        {

        }
        /// <summary>
        /// 场景销毁
        /// </summary>
        public virtual void SceneDestroy()
        {

        }

        /// <summary>
        /// Called by the world every frame. The base does nothing.
        /// </summary>
        public virtual void Update()
        {

        }

        /// <summary>
        /// 世界角色复活了
        /// </summary>
        public virtual void Relive()
        {

        }

        /// <summary>
        /// Called when the task list changes. bReInit is passed through untouched by the base.
        /// </summary>
        public virtual void TaskUpdate(bool bReInit)
        {
            
        }
    }
}
