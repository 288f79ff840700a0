/*
 * Defines the catalogue of print layouts, identified by integer Value, and whether each uses a
 * report file and groups items.
 */
using System.Collections.Generic;
using System.Linq;

namespace LocalSyviNex.Classes
{
    /// <summary>
    /// AgruparItens and ReportView default to false, and NomeReport defaults to null, unless set in
    /// the list.
    /// </summary>
    public class ModeloImpressao
    {
        public string Descricao { get; set; }
        public int Value { get; set; }
        public bool ReportView { get; set; }
        public bool AgruparItens { get; set; }
        public string NomeReport { get; set; }

        /// <summary>
        /// Builds a new list of 16 entries on each call, sorted by Value. Values 11 to 15 are not
        /// defined. The default model 1 used by the boot setup matches the first entry here. Values
        /// 6, 8 and 10 are grouped variants of 5, 7 and 9, sharing the same report file. Entries 19
        /// and 20 set ReportView without naming a report, and 21 sets neither.
        /// </summary>
        public static List<ModeloImpressao> PopularItens()
        {
            return new List<ModeloImpressao>
                   {
                       new ModeloImpressao() { Descricao = "Modelo 1", Value = 1 },
                       new ModeloImpressao() { Descricao = "Modelo 2 (Com Canhoto)", Value = 2 },
                       new ModeloImpressao() { Descricao = "Modelo 3 (Sem qtde)", Value = 3 },
                       new ModeloImpressao() { Descricao = "Modelo 4 (Sem qtde - fonte maior)", Value = 4 },

                       new ModeloImpressao() { Descricao = "R V 1", Value = 5, ReportView = true, NomeReport = "CupomM1.rdlc" },
                       new ModeloImpressao() { Descricao = "R V 1 Agrupar Itens", Value = 6, ReportView = true, AgruparItens = true, NomeReport = "CupomM1.rdlc" },
                       new ModeloImpressao() { Descricao = "R V 2 (Com Canhoto)", Value = 7, ReportView = true, NomeReport = "CupomM2Canhoto.rdlc" },
                       new ModeloImpressao() { Descricao = "R V 2 (Com Canhoto) Agrupar Itens", Value = 8, ReportView = true, AgruparItens = true, NomeReport = "CupomM2Canhoto.rdlc" },

                       new ModeloImpressao() { Descricao = "R V 3 (Cozinha Sem Nome)", Value = 9, ReportView = true, NomeReport = "CupomM1SemNome.rdlc" },
                       new ModeloImpressao() { Descricao = "R V 3 (Cozinha Sem Nome) Agrupar Itens", Value = 10, ReportView = true, AgruparItens = true, NomeReport = "CupomM1SemNome.rdlc" },

                       new ModeloImpressao() { Descricao = "Text Only 58 mm 32 col", Value =16, ReportView = false, NomeReport = null },
                       new ModeloImpressao() { Descricao = "Text Only 58 mm 32 col agrupado", Value =17, ReportView = false, NomeReport = null},
                       new ModeloImpressao() { Descricao = "Text Only 58 mm 32 col Detalhes Itens", Value =18, ReportView = false, NomeReport = null },
                       new ModeloImpressao() { Descricao = "Impressora Largura no config", Value =19, ReportView = true , NomeReport = null},
                       new ModeloImpressao() { Descricao = "Impressora Largura no config DESAGRUPADO", Value =20, ReportView = true, NomeReport = null},
                       new ModeloImpressao() { Descricao = "Modelo 5 (Detalhes do Item)" , Value = 21}
                   }.OrderBy(x => x.Value).ToList();
        }
    }
}
