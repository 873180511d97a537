/*
 * Keeps one process-wide edition value, seeded from ConstantProvider and replaceable by any
 * caller.
 */
using Aura2.LM.Enums;

namespace Aura2.LM
{
    public static class License
    {
        private static Edition _edition = (Edition)ConstantProvider.GetConstant(12);

        public static Edition Edition
        {
            get => _edition;
            // Static setter: a new value is seen by every later reader in the process.
            set => _edition = value;
        }
    }
}
