using System;
using Microsoft.Win32;
using Galrivia.EasyTables.Util;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Пробный период в реестре пользователя: дата первого запуска (зашифрована ключом n),
    /// имя и ключ регистрации. Проверка проходит для верной пары имя/ключ или в пределах пробных дней.
    /// </summary>
    public class RegistryTrialProtection
    {
        private RegistryKey _registryKey;
        private int _n;
        private int _trialDays;

        public RegistryTrialProtection(string theRegistryKey, int theN, int theTrialDays)
        {
            _registryKey = Registry.CurrentUser.CreateSubKey(theRegistryKey);
            _n = theN;
            _trialDays = theTrialDays;
        }

        /// <summary>
        /// The key must be the one EtKeyCode gives for the name.
        /// </summary>
        public static bool isDummyValidRegistrationNameAndKey(string theName, string theKey)
        {
            if (string.IsNullOrEmpty(theName) || string.IsNullOrEmpty(theKey)) return false;
            return theKey.Trim().Equals(EtKeyCode.getKeyCodeForName(theName.Trim()));
        }

        public bool checkProtection()
        {
            if (isDummyValidRegistrationNameAndKey(_registryKey.GetValue("Name") as string, _registryKey.GetValue("Key") as string)) return true;

            string aFirstStart = _registryKey.GetValue("FirstStart") as string;
            if (aFirstStart == null)
            {
                _registryKey.SetValue("FirstStart", Encryptor.EncryptStr(DateTime.Now.Ticks.ToString(), _n));
                _registryKey.Flush();
                return true;
            }
            long aTicks;
            try
            {
                if (!long.TryParse(Encryptor.DecryptStr(aFirstStart, _n), out aTicks)) return false;
            }
            catch (FormatException)
            {
                return false;
            }
            // A clock set back before the first start fails as well.
            DateTime aFirst = new DateTime(aTicks);
            return DateTime.Now >= aFirst && DateTime.Now < aFirst.AddDays(_trialDays);
        }

        public void setRegistrationNameAndKey(string theName, string theKey)
        {
            _registryKey.SetValue("Name", theName);
            _registryKey.SetValue("Key", theKey);
            _registryKey.Flush();
        }

        public void Close()
        {
            _registryKey.Close();
        }
    }
}
