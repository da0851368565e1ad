/*
 * Plays an appearance sequence on a mount model. It swaps in the mount's born_texture material,
 * sets the body's "_Amount" property, and adds an art effect taken from a SourceData table entry.
 * Two one-shot timers later restore the original material and remove that effect. If the body is
 * not loaded when the component is enabled, the sequence waits for EventBodyLoaded and delays the
 * material swap by one frame. OnDisable undoes the material and effect, unsubscribes, and cancels
 * pending timers.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;
using UnityEngine;


namespace RENLABEX.Game
{
    public class MountAppearComponent : ComponentBase
    {
        private SpriteModelComponent _model;

        public MountAppearComponent(CActor actor) : base(actor)
        {
            
        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.MountAppear;
        }

        public override int GetLevel()
        {
            return 0;
        }
        
        public override void OnEnable()
        {
            base.OnEnable();
            
            _model = Actor.GetComponet(ComponentType.SpriteModel) as SpriteModelComponent;
            if (_model == null || _model.Model == null) return;

            SourceData data;
            // On the path where the body is already loaded, a missing table entry stops the whole
            // sequence, including the material swap.
            if (!AData<SourceData>.Dict.TryGetValue((int) Data_Pb.NewGuide.bichu_effect, out data)) return;
            
            if (_model.HaveBody)
            {
                CMountSprite mount = Actor as CMountSprite;
                if (mount != null && mount.MountData != null)
                {
                    _model.Model.ChangeMaterial(mount.MountData.born_texture);
                }

                _model.AddArtEffect(data.SourcePath);
                // Both this timer and the OnRmMat timer restore the material and remove the
                // effect; OnRmMat is given the shorter delay.
                TimeCallBack.BeginForNormalCallBack(this, 1, OnRmEffect, TimeCallBack.E_Style.E_Style_Once);

                //材质
                _model.Model.BodyPropertySetter.Setup("_Amount", 0.3f, 1, 0);
                TimeCallBack.BeginForNormalCallBack(this, 0.5f, OnRmMat, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                // Removing before adding keeps one subscription even if OnEnable runs more than
                // once.
                _model.EventBodyLoaded -= OnBodyLoaded;
                _model.EventBodyLoaded += OnBodyLoaded;
            }
        }

        private void OnRmEffect(object iTarget)
        {
            if (_model == null || _model.Model == null) return;

            _model.Model.RecoverMaterial();

            SourceData data;
            if (!AData<SourceData>.Dict.TryGetValue((int) Data_Pb.NewGuide.bichu_effect, out data)) return;
            _model.DelArtEffect(data.SourcePath);
        }

        private void OnBodyLoaded()
        {
            // The material swap is deferred by one frame after the body loads. Unlike OnEnable,
            // the "_Amount" setup and the OnRmMat timer still run when the table entry is missing.
            TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 1, OnChangeMaterial);

            SourceData data;
            if (AData<SourceData>.Dict.TryGetValue((int) Data_Pb.NewGuide.bichu_effect, out data))
            {
                if (_model.HaveBody)
                {
                    _model.AddArtEffect(data.SourcePath);
                    TimeCallBack.BeginForNormalCallBack(this, 1, OnRmEffect, TimeCallBack.E_Style.E_Style_Once);
                }
            }

            TimeCallBack.BeginForNormalCallBack(this, 0.5f, OnRmMat, TimeCallBack.E_Style.E_Style_Once);

            _model.Model.BodyPropertySetter.Setup("_Amount", 0.3f, 1, 0);
        }

        private void OnChangeMaterial(object iTarget)
        {
            CMountSprite mount = Actor as CMountSprite;
            if (mount != null && mount.MountData != null)
            {
                _model.Model.ChangeMaterial(mount.MountData.born_texture);
            }
        }

        /// <summary>
        /// 避免初始占位时穿在身上的过程
        /// </summary>
        /// <param name="iTarget"></param>
        private void OnRmMat(object iTarget)
        {
            // Returns early when the model is gone, so a timer firing after the model is released
            // does nothing.
            if (_model == null || _model.Model == null) return;
            
            _model.Model.RecoverMaterial();
            
            SourceData data;
            if (AData<SourceData>.Dict.TryGetValue((int) Data_Pb.NewGuide.bichu_effect, out data))
            {
                _model.DelArtEffect(data.SourcePath);
            }
        }
        
        public override void OnDisable()
        {
            if (_model != null && _model.Model != null)
            {
                _model.Model.RecoverMaterial();
                
                SourceData data;
                if (AData<SourceData>.Dict.TryGetValue((int) Data_Pb.NewGuide.bichu_effect, out data))
                {
                    _model.DelArtEffect(data.SourcePath);
                }
            }
            
            if (_model != null)
            {
                _model.EventBodyLoaded -= OnBodyLoaded;
            }

            // Cancels any callbacks still pending from this component, so none of them run after
            // it is disabled.
            TimeCallBack.StopAllSelf(this);
            base.OnDisable();
        }
    }
}
