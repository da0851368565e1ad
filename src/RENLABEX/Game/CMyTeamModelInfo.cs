/*
 * Pairs a team member's sprite model with that member's data and keeps at most one pet art effect
 * attached to the model. The constructor, SetCspriteModel and RefreshPetModel all go through
 * LoadPet. If the model body is not there yet, LoadPet subscribes to EventOnModelFinish to run
 * again later. Once the body exists, it swaps the effect. strPetPath remembers the attached effect
 * path so the next load can remove it first.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CMyTeamModelInfo
    {
        public int nSpriteId;
        public CSpriteModel cSpriteModel;
        public CTeamMemberInfo aTeamInfo;
        /// <summary>
        /// Path of the pet effect currently attached to cSpriteModel, or null when none is
        /// attached. LoadPet uses it to remove the old effect before adding another.
        /// </summary>
        string strPetPath;

        public CMyTeamModelInfo(int spriteId, CSpriteModel spriteModel, CTeamMemberInfo teamInfo = null)
        {
            nSpriteId = spriteId;
            cSpriteModel = spriteModel;
            aTeamInfo = teamInfo;
            LoadPet();
        }

        public void SetCspriteModel(CSpriteModel spriteModel)
        {
            // The previous model is destroyed here, and Dispose destroys the current one, so this
            // class treats the model it holds as its own.
            if (cSpriteModel != null)
                cSpriteModel.Destroy();
            cSpriteModel = spriteModel;
            LoadPet();
        }

        public void RefreshPetModel()
        {
            LoadPet();
        }

        void LoadPet()
        {
            if (aTeamInfo != null && cSpriteModel != null)
            {
                if (cSpriteModel.HaveBody)
                {
                    if (!string.IsNullOrEmpty(strPetPath))
                    {
                        cSpriteModel.DelArtEffect(strPetPath);
                        strPetPath = null;
                    }

                    // Unhook first, so a load that was deferred through EventOnModelFinish runs
                    // only once after the body arrives.
                    cSpriteModel.EventOnModelFinish -= LoadPet;

                    // A pet model id of 0 means no pet: the old effect has already been removed
                    // and nothing is added.
                    if (aTeamInfo.nPetModelId != 0)
                    {
                        PetInfoData data;
                        if (AData<PetInfoData>.Dict.TryGetValue(aTeamInfo.nPetModelId, out data))
                        {
                            if (data != null)
                            {
                                SourceData sourceData;
                                // The pet entry's nPetModelHight is a key into SourceData, whose
                                // SourcePath is the effect that gets attached. A missing entry at
                                // either lookup leaves the model without a pet effect.
                                if (AData<SourceData>.Dict.TryGetValue(data.nPetModelHight, out sourceData))
                                {
                                    strPetPath = sourceData.SourcePath;
                                    cSpriteModel.AddArtEffect(strPetPath, 0, UnityEngine.Vector3.zero);
                                }
                            }
                        }
                    }
                }
                else
                    cSpriteModel.EventOnModelFinish += LoadPet;
            }

        }

        public void Dispose()
        {
            nSpriteId = 0;

            if (cSpriteModel != null)
                cSpriteModel.Destroy();
        }
    }
}
