// Stand-in for the shop's web API that ControladorLocal calls at the setting UrlApi.
// A small working replacement: every route the controllers call, over in-memory data seeded from
// seed.json at start (order times are set relative to the start). Its token route is a plain
// sign-in stand-in: it gives a token for the seeded owner's credentials only, and every other
// route answers 401 to a request that does not carry a token it gave.
// Start: dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
using System.Globalization;
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory }).Build();
var dados = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!.AsObject();
var tokens = new HashSet<string>();
var trava = new SemaphoreSlim(1);
var ptBR = CultureInfo.GetCultureInfo("pt-BR");

JsonArray Lista(string nome) => dados[nome]!.AsArray();
int Int(JsonNode? n, string campo) => n?[campo]?.GetValue<int>() ?? 0;
string? Str(JsonNode? n, string campo) => n?[campo]?.GetValue<string>();
bool Bool(JsonNode? n, string campo) => n?[campo]?.GetValue<bool>() ?? false;
DateTime Data(JsonNode n, string campo) => n[campo]!.GetValue<DateTime>();
List<JsonNode> Onde(string lista, string campo, int valor) => Lista(lista).Where(x => Int(x, campo) == valor).ToList()!;
JsonNode? Primeiro(string lista, string campo, int valor) => Lista(lista).FirstOrDefault(x => Int(x, campo) == valor);
int NovoId(string lista, string campo) => Lista(lista).Select(x => Int(x, campo)).DefaultIfEmpty(0).Max() + 1;
IResult Json(JsonNode? n) => n is null ? Results.NotFound() : Results.Json(n);
void Mesclar(JsonNode destino, JsonObject origem)
{
    foreach (var (campo, valor) in origem) destino[campo] = valor?.DeepClone();
}
// Looks up the stored item whose id field matches the posted one and merges the posted fields
// into it; with no match (or id 0) the posted item is added under a new id.
JsonNode Gravar(string lista, string campo, JsonObject item)
{
    JsonNode? existente = Int(item, campo) > 0 ? Primeiro(lista, campo, Int(item, campo)) : null;
    if (existente is null)
    {
        item[campo] = NovoId(lista, campo);
        Lista(lista).Add(item);
        return item;
    }
    Mesclar(existente, item);
    return existente;
}
JsonNode ComTipo(JsonNode config)
{
    config["NomeTipoImpressao"] = Int(config, "TipoImpressao") == 1 ? "Cozinha" : "Balcão";
    return config;
}
IEnumerable<JsonNode> PedidosDaEmpresa(int idEmpresa) => Onde("Pedidos", "IdEmpresa", idEmpresa);
IEnumerable<JsonNode> PedidosDeHoje(int idEmpresa) => PedidosDaEmpresa(idEmpresa).Where(p => Data(p, "DataPedido").Date == DateTime.Today);
JsonNode? Configuracao(int idEmpresa) => Primeiro("Configuracoes", "IdEmpresa", idEmpresa);

var agora = DateTime.Now;
foreach (var pedido in Lista("Pedidos").Select(p => p!.AsObject()))
{
    pedido["DataPedido"] = agora.AddMinutes(-Int(pedido, "MinutosAtras"));
    if (pedido.Remove("DiasAteAgendamento", out var dias)) pedido["DataAgendamentoPedido"] = agora.Date.AddDays(dias!.GetValue<int>());
    pedido.Remove("MinutosAtras");
}
foreach (var config in Lista("Impressoras")) ComTipo(config!);

app.Use(async (ctx, next) =>
{
    await trava.WaitAsync();
    try
    {
        string token = ctx.Request.Headers.Authorization.ToString().Replace("Bearer ", "");
        if (ctx.Request.Path != "/api/security/token" && !tokens.Contains(token))
        {
            ctx.Response.StatusCode = 401;
            return;
        }
        await next();
    }
    finally
    {
        trava.Release();
    }
});

app.MapPost("/api/security/token", async (HttpRequest req) =>
{
    var form = await req.ReadFormAsync();
    var dono = Lista("Proprietarios").FirstOrDefault(p => Str(p, "Email") == form["username"] && Str(p, "Password") == form["password"]);
    if (form["grant_type"] != "password" || dono is null)
        return Results.Json(new { error = "invalid_grant", error_description = "Usuário ou senha incorretos." }, statusCode: 400);
    string token = Guid.NewGuid().ToString("N");
    tokens.Add(token);
    return Results.Json(new { access_token = token, token_type = "bearer", expires_in = 86400 });
});

var api = app.MapGroup("/api");
api.MapPost("/ControleDeAcesso/Logar", async (HttpRequest req) =>
{
    var form = await req.ReadFormAsync();
    return Json(Lista("Proprietarios").FirstOrDefault(p => Str(p, "Email") == form["usuario"] && Str(p, "Password") == form["senha"]));
});
api.MapGet("/Empresa/BuscarEmpresa", (int codProprietario) => Onde("Empresas", "CodProprietario", codProprietario));

api.MapGet("/Pedido/BuscarPedidosDoDiaAtual", (int idEmpresa) => PedidosDeHoje(idEmpresa).ToList());
// The client sends inicio and fim as DateTime.ToString() in its culture, pt-BR (dd/MM/yyyy HH:mm:ss).
api.MapGet("/Pedido/BuscarPedidosFiltro", (int idEmpresa, string inicio, string fim, string? filtro) =>
{
    DateTime de = DateTime.Parse(inicio, ptBR), ate = DateTime.Parse(fim, ptBR);
    return PedidosDaEmpresa(idEmpresa).Where(p => Data(p, "DataPedido") >= de && Data(p, "DataPedido") <= ate
        && (string.IsNullOrEmpty(filtro) || Int(p, "IdPedido").ToString() == filtro
            || (Str(p, "NomeCliente") ?? "").Contains(filtro, StringComparison.OrdinalIgnoreCase))).ToList();
});
api.MapGet("/Pedido/BuscarPedidoPorId", (int idPedido, int idEmpresa) =>
    Json(PedidosDaEmpresa(idEmpresa).FirstOrDefault(p => Int(p, "IdPedido") == idPedido)));
api.MapGet("/Pedido/BuscarPedidoEmpresaDelivery", (int idEmpresa, int idStatus) =>
    new { inteiro = PedidosDeHoje(idEmpresa).Count(p => Int(p, "IdStatusPedido") == idStatus) });
// Orders not concluded (4) nor refused (6) whose promised time is past (red) or less than ten
// minutes away (orange); the key stays the same while the order keeps its colour.
api.MapGet("/Pedido/BuscarPedidoEmAtrasoEmpresaDelivery", (int idEmpresa) =>
    PedidosDaEmpresa(idEmpresa)
        .Where(p => Int(p, "IdStatusPedido") is not (4 or 6) && p["TempoParaEntregaEmMinutos"] is not null)
        .Select(p => (id: Int(p, "IdPedido"), restam: (Data(p, "DataPedido").AddMinutes(Int(p, "TempoParaEntregaEmMinutos")) - DateTime.Now).TotalMinutes))
        .Where(x => x.restam < 10)
        .Select(x => x.restam <= 0
            ? new { IdPedido = x.id, IdEmpresa = idEmpresa, Titulo = $"Pedido {x.id} atrasado", Mensagem = $"Pedido {x.id} passou do prazo de entrega! Entre em contato com o cliente.", Clicado = false, ChaveAlerta = new Guid(x.id, 0, 0, new byte[8]), CorAlerta = 0 /* Vermelho */ }
            : new { IdPedido = x.id, IdEmpresa = idEmpresa, Titulo = $"Pedido {x.id} quase atrasado", Mensagem = $"Pedido {x.id} quase no prazo de entrega! Despache o pedido para cumprir o prazo.", Clicado = false, ChaveAlerta = new Guid(x.id, 4, 0, new byte[8]), CorAlerta = 4 /* Laranja */ })
        .ToList());
api.MapGet("/Pedido/BuscarPedidoAgendadoDiaPreparo", (int idEmpresa) =>
    Results.Json(PedidosDaEmpresa(idEmpresa).FirstOrDefault(p => Int(p, "IdStatusPedido") == 13 && p["DataAgendamentoPedido"] is not null && Data(p, "DataAgendamentoPedido").Date == DateTime.Today)));
api.MapGet("/Pedido/QtdeDePedidosRealizados", (int idCliente, int idEmpresa) =>
    new { inteiro = PedidosDaEmpresa(idEmpresa).Count(p => Int(p, "IdCliente") == idCliente) });
api.MapGet("/Pedido/QtdeDePedidosRealizadosNaSyviNex", (int idCliente) => new { inteiro = Onde("Pedidos", "IdCliente", idCliente).Count });
api.MapGet("/Pedido/BuscarPedidosDoDiaAtualPendentes", (int idEmpresa) =>
    new { inteiro = PedidosDeHoje(idEmpresa).Count(p => Int(p, "IdStatusPedido") is 1 or 5) });
api.MapGet("/Pedido/BuscarClientePorId", (int idCliente) => Json(Primeiro("Clientes", "IdCliente", idCliente)));
api.MapPost("/Pedido/AlterarStatusPedidos", (JsonObject recebido) =>
{
    var pedido = Primeiro("Pedidos", "IdPedido", Int(recebido, "IdPedido"));
    var status = Primeiro("StatusPedidos", "IdStatusPedido", Int(recebido, "IdStatusPedido"));
    if (pedido is null || status is null) return Results.NotFound();
    pedido["IdStatusPedido"] = Int(status, "IdStatusPedido");
    pedido["NomeStatusPedido"] = Str(status, "Descricao");
    pedido["ObsLogPedido"] = Str(recebido, "ObsLogPedido");
    return Results.Ok();
});
api.MapGet("/StatusPedido/BuscarStatusPedidos", () => Lista("StatusPedidos"));

api.MapGet("/ConfigSistemaLocal/BuscarImpressoras", (int idEmpresa) => Onde("Impressoras", "IdEmpresa", idEmpresa));
api.MapGet("/ConfigSistemaLocal/ExisteImpressora", (int idEmpresa) => new { boleano = Onde("Impressoras", "IdEmpresa", idEmpresa).Count > 0 });
api.MapGet("/ConfigSistemaLocal/BuscarImpressorasAtivas", (int idEmpresa) => Onde("Impressoras", "IdEmpresa", idEmpresa).Where(c => Bool(c, "Ativo")).ToList());
api.MapPost("/ConfigSistemaLocal/Salvar", (JsonObject recebido) =>
{
    var config = ComTipo(Gravar("Impressoras", "IdConfigSistemaLocal", recebido));
    if (Bool(config, "Default"))
        foreach (var outra in Onde("Impressoras", "IdEmpresa", Int(config, "IdEmpresa")).Where(c => c != config)) outra["Default"] = false;
    return new { boleano = true };
});
api.MapGet("/ConfigSistemaLocal/ExcluirImpressora", (int id) => new { boleano = Lista("Impressoras").Remove(Primeiro("Impressoras", "IdConfigSistemaLocal", id)) });
api.MapGet("/ConfigSistemaLocal/BuscarPorId", (int id) => Json(Primeiro("Impressoras", "IdConfigSistemaLocal", id)));
api.MapGet("/ConfigSistemaLocal/BuscarDefault", (int idEmpresa) => Json(Onde("Impressoras", "IdEmpresa", idEmpresa).FirstOrDefault(c => Bool(c, "Default"))));
api.MapGet("/ConfigSistemaLocal/SetarImpressoraDefault", (int id, int idEmpresa) =>
{
    foreach (var config in Onde("Impressoras", "IdEmpresa", idEmpresa)) config["Default"] = Int(config, "IdConfigSistemaLocal") == id;
    return Results.Ok();
});

api.MapGet("/Configuracao/BuscarConfiguracao", (int idEmpresa) => Json(Configuracao(idEmpresa)));
api.MapGet("/AtivacaoDelivery/ObterConfiguracao", (int idEmpresa) => Json(Configuracao(idEmpresa)));
foreach (string rota in new[] { "/Configuracao/AtualizarConfiguracao", "/AtivacaoDelivery/Alterar" })
    api.MapPost(rota, (JsonObject recebido) => Json(Gravar("Configuracoes", "IdConfiguracao", recebido)));
api.MapGet("/Configuracao/BuscarFaixaTempoDeEntrega", () => Lista("FaixasTempoDeEntrega"));
api.MapGet("/AtivacaoDelivery/VerificarStatusDeliverySistemaLocalApp", (int idEmpresa) =>
    new { boleano = Bool(Configuracao(idEmpresa), "AtivadoPeloSistemaLocalApp") });
api.MapGet("/AtivacaoDelivery/VerificarStatusDelivery", (int idEmpresa) =>
{
    var config = Configuracao(idEmpresa);
    bool aberto = Bool(config, "Ativado") || Bool(config, "AtivadoPelaWeb") || Bool(config, "AtivadoPeloSistemaLocalApp");
    return new { boleano = aberto && !Bool(config, "FechamentoEmergencia") };
});
api.MapPost("/LogSistema/Salvar", (JsonObject log) =>
{
    Console.WriteLine($"LogSistema: {Str(log, "NomeEmpresa")} {Str(log, "Data")} {Str(log, "Log")}");
    return Results.Ok();
});

api.MapGet("/Cliente/BuscarClientesDaEmpresa", (int idEmpresa) => Onde("Clientes", "IdEmpresa", idEmpresa));
api.MapGet("/Categoria/ListarCategoriaPorEmpresa", (int idEmpresa) => Onde("Categorias", "IdEmpresa", idEmpresa));
api.MapPost("/Categoria/Atualizar", (JsonObject recebido) => Json(Gravar("Categorias", "IdCategoria", recebido)));
api.MapGet("/ClassificadorProduto/Listar", () => Lista("Classificadores"));

// Parents of the company, each with its children in ProdutoFilhos.
api.MapGet("/Produto/ListarProdutosDaEmpresa", (int idEmpresa) =>
    Onde("Produtos", "IdEmpresa", idEmpresa).Where(p => p["IdPai"] is null).Select(p =>
    {
        var pai = p.DeepClone();
        pai["ProdutoFilhos"] = new JsonArray(Onde("Produtos", "IdPai", Int(p, "IdProduto")).Select(f => f.DeepClone()).ToArray());
        return pai;
    }).ToList());
api.MapPost("/Produto/Atualizar", (JsonObject recebido) =>
    Primeiro("Produtos", "IdProduto", Int(recebido, "IdProduto")) is JsonNode produto ? Json(Gravar("Produtos", "IdProduto", recebido)) : Results.NotFound());
// One spreadsheet row: the product with that id, else the one with that bar code.
api.MapPost("/Produto/AtualizarProdutoCodBarra", (JsonObject linha) =>
{
    var produto = Primeiro("Produtos", "IdProduto", Int(linha, "IdProduto"))
        ?? Lista("Produtos").FirstOrDefault(p => Str(linha, "CodigoBarras") is string codigo && p?["CodBarras"]?.ToString() == codigo);
    if (produto is null) return Results.NotFound();
    foreach (string campo in new[] { "Nome", "Descricao", "Valor" })
        if (linha[campo] is not null) produto[campo] = linha[campo]!.DeepClone();
    produto["Promocao"] = Bool(linha, "Promocao");
    produto["Ativo"] = Bool(linha, "Ativo");
    return Results.Ok();
});

// The grids of a product, each with the ingredients of its ingredient grid; grids that share an
// ingredient grid share its ingredients.
api.MapGet("/Ingrediente/Listar", (int idProduto) =>
    Onde("Grades", "IdProduto", idProduto).Select(g =>
    {
        var grade = g.DeepClone();
        grade["Ingredientes"] = new JsonArray(Onde("Ingredientes", "IdGradeIngrediente", Int(g, "IdGradeIngrediente")).Select(i => i.DeepClone()).ToArray());
        return grade;
    }).ToList());
foreach (string rota in new[] { "/GradeProduto/Cadastrar", "/GradeProduto/Alterar" })
    api.MapPost(rota, (JsonObject recebido) =>
    {
        var ingredientes = recebido["Ingredientes"]?.AsArray().Select(i => i!.DeepClone().AsObject()).ToList() ?? new List<JsonObject>();
        recebido.Remove("Ingredientes");
        if (recebido["IdProduto"] is null && ingredientes.Count > 0) recebido["IdProduto"] = Int(ingredientes[0], "IdProduto");
        var grade = Gravar("Grades", "IdGradeProduto", recebido);
        foreach (var ingrediente in ingredientes)
        {
            ingrediente.Remove("GradeIngredienteModel");
            Gravar("Ingredientes", "IdIngredienteGrade", ingrediente);
        }
        return Results.Ok();
    });
foreach (string rota in new[] { "/GradeIngrediente/Cadastrar", "/GradeIngrediente/Alterar" })
    api.MapPost(rota, (JsonObject recebido) =>
    {
        recebido.Remove("GradeIngredienteModel");
        Gravar("Ingredientes", "IdIngredienteGrade", recebido);
        return Results.Ok();
    });

app.Run();
