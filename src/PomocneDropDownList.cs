using System;
using System.Data.SqlClient;
using Telerik.WinControls.UI;

namespace PomocneRad
{
    /// <summary>
    /// Metody pomocnicze do zasilania list rozwijanych (RadDropDownList) elementami /wartość-tekst/.
    /// </summary>
    public static class PomocneDropDownList
    {
        /// <summary>
        /// Zasila listę wierszami zapytania: wartość z kolumny valueMember, tekst z kolumny displayMember.
        /// </summary>
        public static void ZasilKontrolke(ref RadDropDownList lista, SqlConnection polaczenie, string sql, string valueMember, string displayMember)
        {
            lista.Items.Clear();
            using (SqlCommand komenda = new SqlCommand(sql, polaczenie))
            {
                using (SqlDataReader czytnik = komenda.ExecuteReader())
                {
                    while (czytnik.Read())
                    {
                        lista.Items.Add(new RadListDataItem(Convert.ToString(czytnik[displayMember]), czytnik[valueMember]));
                    }
                }
            }
        }

        /// <summary>
        /// Ustawia jako wybrany element, którego wartością jest podany identyfikator.
        /// </summary>
        public static void UstawWybrany(ref RadDropDownList lista, int id)
        {
            for (int i = 0; i < lista.Items.Count; i++)
            {
                if (Convert.ToInt32(lista.Items[i].Value) == id)
                {
                    lista.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Dodaje do listy element o podanej wartości i tekście.
        /// </summary>
        public static void DodajElement(ref RadDropDownList lista, int id, string tekst)
        {
            lista.Items.Add(new RadListDataItem(tekst, id));
        }
    }
}
