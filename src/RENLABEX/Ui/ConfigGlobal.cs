namespace RENLABEX.Ui
{
    /// <summary>
    /// Global client numbers, read by EConfigGlobal key.
    /// </summary>
    public static class ConfigGlobal
    {
        /// <summary>
        /// Seconds the create-role button stays locked after a click.
        /// </summary>
        private const float const_fCreateRoleTime = 1f;

        /// <summary>
        /// The value of a key; a key without a value gives 0.
        /// </summary>
        public static float GetFloat(EConfigGlobal eKey)
        {
            switch (eKey)
            {
                case EConfigGlobal.CREATE_ROLE_TIME:
                    return const_fCreateRoleTime;
                default:
                    return 0f;
            }
        }
    }
}
