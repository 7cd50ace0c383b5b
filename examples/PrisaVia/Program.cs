// Calls the PrisaVia facade as its caller does (the folder of the program, holding the libraries and
// log4net.config, and the station name), one facade method per command:
//   dotnet run --project examples/PrisaVia -- <Method> <arguments in the method's order>
// Without a known method it lists the methods with their arguments. The result and the out/ref
// arguments are printed; an exception prints its message. Exit code 1 on an error or a false result.
using System.Globalization;
using System.Reflection;
using JalriNo.PrisaVia.Dto;

var methods = typeof(JalriNo.PrisaVia.PrisaVia).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
var method = methods.FirstOrDefault(m => args.Length > 0 && m.Name.Equals(args[0], StringComparison.OrdinalIgnoreCase));
var parameters = method?.GetParameters() ?? [];
var inputs = parameters.Where(p => !p.IsOut).ToArray();
if (method == null || args.Length - 1 > inputs.Length || args.Length - 1 < inputs.Count(p => !p.ParameterType.IsByRef))
{
    foreach (var m in methods)
        Console.Error.WriteLine($"  {m.Name} {string.Join(" ", m.GetParameters().Where(p => !p.IsOut).Select(p => p.ParameterType.IsByRef ? $"[{p.Name}]" : $"<{p.Name}>"))}");
    return 2;
}

try
{
    var values = parameters.Select(p => p.IsOut ? null : Parse(args.ElementAtOrDefault(Array.IndexOf(inputs, p) + 1) ?? "", p.ParameterType)).ToArray();
    var prisaVia = new JalriNo.PrisaVia.PrisaVia(AppContext.BaseDirectory, Environment.MachineName);
    var result = method.Invoke(prisaVia, values);
    switch (result)
    {
        case WorkSessionDto session:
            Console.WriteLine($"Guid: {session.Guid}");
            foreach (var riga in session.Movimenti.SelectMany(m => m.Righe))
                Console.WriteLine($"{riga.RecordType} {riga.CodiceFiscale} {riga.DataMovimento} {riga.Minsan} x{riga.Quantita} {riga.Importo} IVA {riga.AliquotaIva} {riga.DescrizioneNomenclatore}");
            break;
        case MovimentoSenzaScontrinoDto movimenti:
            Console.WriteLine($"Movimenti senza scontrino: {string.Join(" ", movimenti.Movimenti.Select(m => m.IdMovimento))}");
            break;
        default:
            if (method.ReturnType != typeof(void)) Console.WriteLine(result);
            break;
    }
    foreach (var p in parameters.Where(p => p.ParameterType.IsByRef))
        Console.WriteLine($"{p.Name}: {values[p.Position]}");
    return result is false ? 1 : 0;
}
catch (Exception e)
{
    Console.Error.WriteLine((e as TargetInvocationException)?.InnerException?.Message ?? e.Message);
    return 1;
}

static object Parse(string text, Type type)
{
    type = type.IsByRef ? type.GetElementType()! : type;
    return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
}
