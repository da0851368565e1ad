/*
 * Loads a model from an encoded asset-bundle file on disk and places it as the only child of this
 * object. TLoad clears the existing children, lowers isDown and starts the Load coroutine. Load
 * reads and decodes the file, waits for the bundle and instantiates its main asset at this
 * object's origin. It then raises isDown, records the path in modelUrl and rebinds any BindBody on
 * curEditEffect to this transform. Start loads modelUrl once.
 */
using System.IO;
using System.Collections;
using UnityEngine;

namespace TT {
    [UnConfuseAll]
    public class ModelLoader : MonoBehaviour {

        public bool bShowAni;

        public string modelUrl;
        public GameObject curEditEffect;
        public bool isDown=true;

        void Awake(){
            isDown = true;
        }

        public IEnumerator Load( string filePath) {
            byte[] fileData;
            using (FileStream fs = new FileStream(filePath, FileMode.Open)) {
                int fileLength = (int)fs.Length;
                fileData = new byte[fileLength];
                fs.Read(fileData, 0, fileLength);
            }

            if (fileData == null)
            {
                Debug.LogError("文件加载失败!");
            }

            // The file bytes pass through TEncode.DecryptDES, and the bundle is built from that
            // returned buffer.
            byte[] bytes = TEncode.DecryptDES(ref fileData);
            AssetBundleCreateRequest ac = AssetBundle.LoadFromMemoryAsync(bytes);
              
                // The coroutine resumes once the asynchronous bundle load finishes.
                yield return ac;

                if (ac != null && ac.assetBundle != null)
                {

                    GameObject go = Instantiate(ac.assetBundle.mainAsset) as GameObject;
                    go.transform.position = Vector3.zero;

                    // Unload(false) releases the bundle while keeping the object already
                    // instantiated from it.
                    ac.assetBundle.Unload(false);
                    go.transform.parent = transform;
                    go.transform.localPosition = Vector3.zero;

                }else{
                    Debug.Log("null");
                }

               // isDown is raised on both branches, so a load that produces no bundle still ends
               // the loading state.
               isDown = true;

                modelUrl = filePath;

                if (curEditEffect != null)
                {
                    BindBody bb = curEditEffect.GetComponent<BindBody>();
                    if (bb != null)
                    {
                        // Points the edited effect's binding at this transform, under which the
                        // new model now sits.
                        bb.SetBindBody(this.transform);
                    }
                }

        }

        void OnDestory() {

        }

        /// <summary>
        /// Instantiates a bundle's main asset under the Transform passed as v, zeroed locally and
        /// named "Player". v is cast with as, so a value that is not a Transform gives null and the
        /// copy is left without a parent.
        /// </summary>
        void OnPlayerLoaded(object v, TMyFile mf) {
            Transform obj = v as Transform;


            GameObject go = Instantiate(mf.ac.assetBundle.mainAsset) as GameObject;
            go.transform.position = new Vector3(0, 0, 0);
            go.transform.parent = obj;
            go.transform.localPosition = Vector3.zero;
            go.transform.name = "Player";
        }

        // Use this for initialization
        void Start() {
            TLoad(modelUrl);


        }

        public void TLoad(string filePath) {
            isDown = false;
            // DestroyImmediate removes the child at once, which lowers childCount; with a deferred
            // destroy this loop would not end.
            while (this.transform.childCount > 0) {
                DestroyImmediate(this.transform.GetChild(0).gameObject);
            }
            StartCoroutine(Load(filePath));
        }

        // Update is called once per frame
        void Update() {

        }
    }
}
