/*
 * Turns a money amount into European Portuguese words for euros and cents. Extenso_Valor rounds to
 * cents, splits euros from cents and calls Numero for each part. Numero breaks numbers into
 * millions and thousands recursively and passes each group below 1000 to Centena, which reads the
 * three word tables.
 */
using System;

namespace Shared.Utils.Utilities
{
    /// <summary>
    /// Amounts in words (Portuguese of Portugal), as documents print their total.
    /// </summary>
    public static class SharedGlobalization
    {
        /// <summary>
        /// Unidades is indexed by the value itself (0 to 19). Dezenas and Centenas are indexed by
        /// the tens or hundreds digit, and their empty slots are never reached.
        /// </summary>
        private static readonly string[] Unidades = { "zero", "um", "dois", "três", "quatro", "cinco", "seis", "sete", "oito", "nove", "dez", "onze", "doze", "treze", "catorze", "quinze", "dezasseis", "dezassete", "dezoito", "dezanove" };
        private static readonly string[] Dezenas = { "", "", "vinte", "trinta", "quarenta", "cinquenta", "sessenta", "setenta", "oitenta", "noventa" };
        private static readonly string[] Centenas = { "", "cento", "duzentos", "trezentos", "quatrocentos", "quinhentos", "seiscentos", "setecentos", "oitocentos", "novecentos" };

        /// <summary>
        /// E.g. 1250.5 gives "mil duzentos e cinquenta euros e cinquenta cêntimos".
        /// </summary>
        public static string Extenso_Valor(decimal valor)
        {
            // Rounds half away from zero before splitting, so 2.005 becomes 2.01, and centimos
            // always lands between 0 and 99.
            decimal abs = Math.Round(Math.Abs(valor), 2, MidpointRounding.AwayFromZero);
            long euros = (long)Math.Truncate(abs);
            int centimos = (int)((abs - euros) * 100);

            string texto = string.Empty;
            // Euros are written when there are some or when there are no cents, so 0 gives "zero
            // euros" and 0.5 gives only "cinquenta cêntimos". Whole millions take "de", so 2000000
            // gives "dois milhões de euros".
            if (euros > 0 || centimos == 0)
                texto = Numero(euros) + (euros >= 1000000 && euros % 1000000 == 0 ? " de" : "") + (euros == 1 ? " euro" : " euros");
            if (centimos > 0)
                texto += (texto.Length > 0 ? " e " : "") + Numero(centimos) + (centimos == 1 ? " cêntimo" : " cêntimos");

            return valor < 0 ? "menos " + texto : texto;
        }

        private static string Numero(long n)
        {
            if (n < 1000)
                return Centena((int)n);

            long resto;
            string texto;
            if (n < 1000000)
            {
                // Exactly one thousand is "mil", not "um mil", while 2000 gives "dois mil".
                texto = n / 1000 == 1 ? "mil" : Numero(n / 1000) + " mil";
                resto = n % 1000;
            }
            else
            {
                texto = Numero(n / 1000000) + (n / 1000000 == 1 ? " milhão" : " milhões");
                resto = n % 1000000;
            }
            if (resto == 0)
                return texto;

            // "e" joins the last part when it is a single round group: "mil e cem", "mil e vinte".
            long ultimo = resto;
            while (ultimo % 1000 == 0) ultimo /= 1000;
            // For 1250 the rest, 250, is neither below 100 nor a whole hundred, so a space is
            // used: "mil duzentos e cinquenta". For 1001000 the rest, 1000, shrinks to 1, giving
            // "um milhão e mil".
            return texto + (ultimo < 1000 && (ultimo < 100 || ultimo % 100 == 0) ? " e " : " ") + Numero(resto);
        }

        private static string Centena(int n)
        {
            if (n < 20)
                return Unidades[n];
            if (n < 100)
                return Dezenas[n / 10] + (n % 10 != 0 ? " e " + Unidades[n % 10] : "");
            if (n == 100)
                return "cem";
            // Above 100 the hundreds word is joined to the rest with "e", so 150 gives "cento e
            // cinquenta".
            return Centenas[n / 100] + (n % 100 != 0 ? " e " + Centena(n % 100) : "");
        }
    }
}
