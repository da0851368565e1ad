/*
 * Defines the play modes a movie player accepts, the IMoviePlayer contract for playing, stopping,
 * pausing, resuming and timing a video, and a family of IMovieEvent callbacks that take zero to
 * five typed arguments. Play takes a mode from E_PlayType together with a RenderTexture. Pause
 * returns a float, while Resume returns nothing.
 */
using UnityEngine;

namespace RENLABEX.Engine.Movie
{
    public enum E_PlayType
    {
        None = 0,
        //视频播放覆盖显示
        Overlay = 1,
        //3D场景电影输出渲染纹理
        RenderTexture = 2,
        //拍照界面
        Photo = 3,
        //视频播放覆盖显示不带UI 跳过
        OverlayUnUi = 4,
		//视频播放覆盖显示不带UI 有跳过允许按ESC
		OverlayUnUiBtn = 5,
		/// <summary>
		/// Values 6 through 13 continue the numbering right after OverlayUnUiBtn with no gaps, and
		/// none of them repeats an earlier value.
		/// </summary>
		MOVIE = 6,
		E_Type_Render = 7,
		E_Type_Photo = 8,
		SINGLE = 9,
		LOOP = 10,
		E_BattleResult = 11,
		PHOTO_AND_CAMERA = 12,
		PHOTO_AND_RT_CACHE = 13,

    }

    /*-----------------------view等调用----------------------*/
    [UnConfuseAll]
    public interface IMoviePlayer
    {
        /// <summary>
        /// 获得电影播放器
        /// </summary>
        Transform MyTranform { get; }

        /// <summary>
        /// 播放视频
        /// </summary>
        bool Play(E_PlayType eType, RenderTexture rt);
        /// <summary>
        /// 停止视频
        /// </summary>
        bool Stop();

        /// <summary>
        /// 暂停视频
        /// </summary>
        float Pause();
        /// <summary>
        /// 恢复视频继续播放
        /// </summary>
        void Resume();

        float Time();

        /// <summary>
        /// 视频经过的时间
        /// </summary>
        float PassTime();



    }

    /// <summary>
    /// 电影镜头事件
    /// </summary>
    public interface IMovieEvent
    {
        void Call();
    }

    /// <summary>
    /// Each generic overload keeps the name Call and adds one type parameter, so an event with N
    /// arguments implements the interface that has N type arguments.
    /// </summary>
    public interface IMovieEvent<TArg1>
    {
        void Call(TArg1 _Arg1);
    }

    public interface IMovieEvent<TArg1, TArg2>
    {
        void Call(TArg1 _Arg1, TArg2 _Arg2);
    }

    public interface IMovieEvent<TArg1, TArg2, TArg3>
    {
        void Call(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3);
    }

    public interface IMovieEvent<TArg1, TArg2, TArg3, TArg4>
    {
        void Call(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3, TArg4 _Arg4);
    }

    public interface IMovieEvent<TArg1, TArg2, TArg3, TArg4, TArg5>
    {
        void Call(TArg1 _Arg1, TArg2 _Arg2, TArg3 _Arg3, TArg4 _Arg4, TArg5 _Arg5);
    }
}
