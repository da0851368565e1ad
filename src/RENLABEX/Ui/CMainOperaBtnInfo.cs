namespace RENLABEX.Ui
{
    public class CMainOperaBtnInfo
    {
        public object[] parasArr;
        public E_MainOperaBtnType OperaBtnType;

        /// <summary>
        /// this function could be used when build parasArr
        /// </summary>
        public void SetupParas(params object[] nParas)
        {
            this.parasArr = new object[nParas.Length];
            for (int i = 0; i < nParas.Length; i++)
            {
                parasArr[i] = nParas[i];
            }
        }
    }
}
