using Galrivia.EasyTables.Util;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Защита EasyTables: 15 дней пробного периода для каждой версии программы.
    /// theKey - непрозрачная строка, из неё получается только имя ветви реестра.
    /// </summary>
    public class EtProtection : RegistryTrialProtection
    {
        public const int ciTrialDays = 15;

        public EtProtection(string theKey, string theVersion, int theN)
            : base("Software\\EasyTables\\" + Encryptor.getHashCode(theKey + theVersion).ToString("X8"), theN, ciTrialDays)
        {
        }
    }
}
