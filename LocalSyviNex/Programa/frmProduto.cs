/*
 * Shows one product in form controls and, on save, copies the controls back onto the same Produto
 * object and lets PresenterProduto save it. The seven day check boxes are matched to Produto
 * properties by control name through reflection, both when loading and when saving. Template and
 * rule lists fill at once; category and classifier lists are awaited and so may fill after the
 * constructor returns.
 */
using EntitiesViewModel.Entities;
using LocalSyviNex.Interfaces;
using LocalSyviNex.Presenter;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LocalSyviNex.Programa
{
    /// <summary>
    /// Edits one product: name, description, value, promotion, days of the week, category,
    /// template, rule and classifier. Saving goes through PresenterProduto; the grids button opens
    /// the product's grids.
    /// </summary>
    public class frmProduto : Form, IProduto
    {
        private readonly PresenterProduto _presenter;

        private TextBox txtNome;

        private TextBox txtDescricao;

        private TextBox txtValor;

        private CheckBox chkPromocao;

        private TextBox txtValorPromocional;

        private CheckBox chkAtivo;

        private FlowLayoutPanel pnlDias;

        private ComboBox cboCategoria;

        private ComboBox cboTemplate;

        private ComboBox cboRegra;

        private ComboBox cboClassificador;

        private Button btnSalvar;

        private Button btnGrades;

        public Produto Produto { get; set; }

        public frmProduto(Produto produto)
        {
            this.InitializeComponent();
            this._presenter = new PresenterProduto(this);
            Util.AplicarEfeitoCorCampos(this);
            this.CarregarControles(produto);
        }

        /// <summary>
        /// Being async void, the constructor cannot await it: the window may appear before
        /// categories and classifiers arrive, and an exception after the first await surfaces on
        /// the UI thread, not in the constructor.
        /// </summary>
        public async void CarregarControles(Produto produto)
        {
            this.Produto = produto;
            this.txtNome.Text = produto.Nome;
            this.txtDescricao.Text = produto.Descricao;
            // N2 follows the current culture, the same one Save parses with; 12.5 shows as 12.50
            // or 12,50.
            this.txtValor.Text = produto.Valor.ToString("N2");
            this.chkPromocao.Checked = produto.Promocao;
            this.txtValorPromocional.Text = produto.ValorPromocional?.ToString("N2");
            this.chkAtivo.Checked = produto.Ativo;
            // Each day's check box is named after its property of Produto (Seg ... Dom).
            foreach (CheckBox dia in this.pnlDias.Controls)
            {
                // GetProperty returns null for a name that is no property, which throws here, so
                // the box names in InitializeComponent must stay property names.
                dia.Checked = (bool)typeof(Produto).GetProperty(dia.Name).GetValue(produto);
            }
            this.cboTemplate.DataSource = this._presenter.ListarTemplatesProduto().ToList();
            this.cboTemplate.SelectedValue = (int)produto.CodTemplateProduto;
            this.cboRegra.DataSource = this._presenter.ListarRegras().ToList();
            // A null code is looked up as 0.
            this.cboRegra.SelectedValue = produto.CodCaracteristica ?? 0;
            this.cboCategoria.DataSource = (await this._presenter.ListarCategoriasAsync(Util.Empresa.IdEmpresa))?.ToList();
            this.cboCategoria.SelectedValue = produto.IdCategoria;
            this.cboClassificador.DataSource = (await this._presenter.ListarClassificadoresAsync())?.ToList();
            this.cboClassificador.SelectedValue = produto.IdClassificadorProduto ?? 0;
        }

        /// <summary>
        /// Name must be non-blank and value must parse, in the current culture, to zero or more;
        /// "-1" or "abc" is refused with a message.
        /// </summary>
        public bool ValidarDados()
        {
            if (string.IsNullOrWhiteSpace(this.txtNome.Text))
            {
                Util.Informar("Informe o nome do produto.");
                return false;
            }
            if (!decimal.TryParse(this.txtValor.Text, out decimal valor) || valor < 0)
            {
                Util.Informar("Informe um valor maior ou igual a zero.");
                return false;
            }
            return true;
        }

        public bool Save()
        {
            this.Produto.Nome = this.txtNome.Text.Trim();
            this.Produto.Descricao = this.txtDescricao.Text;
            // Text that does not parse stores 0.
            decimal.TryParse(this.txtValor.Text, out decimal valor);
            this.Produto.Valor = valor;
            this.Produto.Promocao = this.chkPromocao.Checked;
            // A blank or unparsable promotional value stores null, not zero.
            this.Produto.ValorPromocional = decimal.TryParse(this.txtValorPromocional.Text, out decimal valorPromocional) ? valorPromocional : (decimal?)null;
            this.Produto.Ativo = this.chkAtivo.Checked;
            foreach (CheckBox dia in this.pnlDias.Controls)
            {
                typeof(Produto).GetProperty(dia.Name).SetValue(this.Produto, dia.Checked);
            }
            // Category and template are only overwritten when their combo has a selection;
            // otherwise the old id stays.
            if (this.cboCategoria.SelectedValue != null)
            {
                this.Produto.IdCategoria = Convert.ToInt64(this.cboCategoria.SelectedValue);
            }
            if (this.cboTemplate.SelectedValue != null)
            {
                this.Produto.CodTemplateProduto = Convert.ToInt64(this.cboTemplate.SelectedValue);
            }
            // These casts unbox the selected value, so those ValueMember properties must be int;
            // no selection gives null.
            this.Produto.CodCaracteristica = (int?)this.cboRegra.SelectedValue;
            this.Produto.IdClassificadorProduto = (int?)this.cboClassificador.SelectedValue;
            // The list set each child's Pai to this product; cleared so that the JSON has no loop.
            foreach (Produto filho in this.Produto.ProdutoFilhos ?? Enumerable.Empty<Produto>())
            {
                filho.Pai = null;
            }
            return this._presenter.SalvarProduto();
        }

        public void Sucesso()
        {
            Util.Informar("Produto salvo com sucesso!");
        }

        public void Erro()
        {
            Util.Informar("Não foi possível salvar o produto.");
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        private void btnGrades_Click(object sender, EventArgs e)
        {
            // The in-memory Produto is passed, which holds edited fields only after Save has
            // copied them.
            using (frmListGradeProduto frmListGradeProduto = new frmListGradeProduto(this.Produto))
            {
                frmListGradeProduto.ShowDialog();
            }
        }

        /// <summary>
        /// Rows stack from top 12, each adding 30 pixels and the days panel 54; with 11 rows top
        /// ends at 12 + 10 * 30 + 54 = 366, so the buttons sit at 372 and the window is 424 high.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtNome = new TextBox { Name = "txtNome" };
            this.txtDescricao = new TextBox { Name = "txtDescricao" };
            this.txtValor = new TextBox { Name = "txtValor" };
            this.chkPromocao = new CheckBox { Name = "chkPromocao", Text = "Em promoção" };
            this.txtValorPromocional = new TextBox { Name = "txtValorPromocional" };
            this.chkAtivo = new CheckBox { Name = "chkAtivo", Text = "Ativo" };
            this.pnlDias = new FlowLayoutPanel { Name = "pnlDias" };
            this.cboCategoria = new ComboBox { Name = "cboCategoria", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Descricao", ValueMember = "IdCategoria" };
            this.cboTemplate = new ComboBox { Name = "cboTemplate", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Descricao", ValueMember = "CodTemplateProduto" };
            this.cboRegra = new ComboBox { Name = "cboRegra", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Descricao", ValueMember = "CodCaracteristica" };
            this.cboClassificador = new ComboBox { Name = "cboClassificador", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Descricao", ValueMember = "IdClassificadorProduto" };
            this.btnSalvar = new Button();
            this.btnGrades = new Button();
            foreach (string dia in new[] { "Seg", "Ter", "Qua", "Qui", "Sex", "Sab", "Dom" })
            {
                this.pnlDias.Controls.Add(new CheckBox { Name = dia, Text = dia, AutoSize = true });
            }
            int top = 12;
            foreach (var campo in new (string rotulo, Control controle)[]
            {
                ("Nome", this.txtNome), ("Descrição", this.txtDescricao), ("Valor", this.txtValor), ("", this.chkPromocao),
                ("Valor promocional", this.txtValorPromocional), ("", this.chkAtivo), ("Dias", this.pnlDias), ("Categoria", this.cboCategoria),
                ("Template", this.cboTemplate), ("Regra", this.cboRegra), ("Classificador", this.cboClassificador)
            })
            {
                base.Controls.Add(new Label { Text = campo.rotulo, Location = new Point(12, top + 3), AutoSize = true });
                campo.controle.Location = new Point(140, top);
                campo.controle.Size = new Size(380, campo.controle == this.pnlDias ? 48 : 24);
                base.Controls.Add(campo.controle);
                top += campo.controle == this.pnlDias ? 54 : 30;
            }
            this.btnSalvar.BackColor = Color.ForestGreen;
            this.btnSalvar.FlatStyle = FlatStyle.Flat;
            this.btnSalvar.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnSalvar.ForeColor = SystemColors.Control;
            this.btnSalvar.Location = new Point(401, top + 6);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(119, 40);
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = false;
            this.btnSalvar.Click += new EventHandler(this.btnSalvar_Click);
            this.btnGrades.BackColor = SystemColors.Highlight;
            this.btnGrades.FlatStyle = FlatStyle.Flat;
            this.btnGrades.Font = new Font("Tahoma", 11f, FontStyle.Bold);
            this.btnGrades.ForeColor = SystemColors.Control;
            this.btnGrades.Location = new Point(272, top + 6);
            this.btnGrades.Name = "btnGrades";
            this.btnGrades.Size = new Size(119, 40);
            this.btnGrades.Text = "Grades";
            this.btnGrades.UseVisualStyleBackColor = false;
            this.btnGrades.Click += new EventHandler(this.btnGrades_Click);
            base.Controls.Add(this.btnSalvar);
            base.Controls.Add(this.btnGrades);
            base.ClientSize = new Size(534, top + 58);
            base.Font = new Font("Tahoma", 8.25f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "frmProduto";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Produto";
        }
    }
}
