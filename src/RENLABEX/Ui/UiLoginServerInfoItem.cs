/*
 * Server-list entry that shows a server's name and an optional state icon. SetView stores the id,
 * sets the name and picks a sprite id from the state: 1 uses TuiJianSpriteId, 2 uses NewSpriteId,
 * and anything else uses 0. It then looks up SourceData by that id and shows the icon only when
 * the entry exists and has a path. Release turns the state sprite back on.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiLoginServerInfoItem : NGUIPanelBase
    {
        [SerializeField]
        UILabel ServerName;
        [SerializeField]
        UISprite ServerState;//Recommend New

        [SerializeField]
        int TuiJianSpriteId;
        [SerializeField]
        int NewSpriteId;

        /// <summary>
        /// Stays -1 until SetView is called.
        /// </summary>
        [BomberUiFieldEditor]
        int ServerId = -1;

        public UiLoginServerInfoItem()
        {
            strTypeName = this.GetType().ToString();
        }

        /// <summary>
        /// Re-activates the state sprite, undoing any hiding SetView did.
        /// </summary>
        public override void Release()
        {
            if (ServerState != null)
            {
                ServerState.gameObject.SetActive(true);
            }
        }

        public void SetView(string _name, int _id, int _state)
        {
            ServerId = _id;
            if (ServerName != null)
            {
                ServerName.text = _name;
            }
            if (ServerState != null)
            {
                // Any state other than 1 or 2 looks up key 0, so the icon stays hidden unless
                // SourceData has a key 0 entry with a path.
                int iSpriteId = 0;
                switch (_state)
                {
                    case 1:iSpriteId = TuiJianSpriteId; break;
                    case 2:iSpriteId = NewSpriteId; break;
                }

                SourceData aSourceData;
                if (AData<SourceData>.Dict.TryGetValue(iSpriteId, out aSourceData))
                {
                    // An entry without a path hides the icon, just like a missing entry.
                    if (aSourceData.SourcePath != null)
                    {
                        SetIcon(ServerState, aSourceData.SourcePath);
                        ServerState.gameObject.SetActive(true);
                    }
                    else
                    {
                        ServerState.gameObject.SetActive(false);
                    }
                }
                else
                {
                    ServerState.gameObject.SetActive(false);
                }
            }
        }
    }
}
