// Stand-in for the game's config server (a server, not rebuilt): it listens on the address of
// IdsSetting's GameConfig and answers each request with a JSON config file (config.json beside it
// unless another is named), encrypted with IdsSetting's KeyConfig as the game expects.
using System;
using System.IO;
using System.Net;
using System.Text;

public static class ConfigServer
{
    public static void Main(string[] args)
    {
        string file = Path.Combine(AppContext.BaseDirectory, args.Length > 0 ? args[0] : "config.json");
        Uri address = new Uri(IdsSetting.Instance.GameConfig);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(address.GetLeftPart(UriPartial.Authority) + "/");
        listener.Start();
        Console.WriteLine("[ConfigServer] serving " + file + " on " + address);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string answer = TripleDesCipher.EncryptText(File.ReadAllText(file), IdsSetting.Instance.KeyConfig);
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
            context.Response.Close();
            Console.WriteLine("[ConfigServer] answered " + context.Request.Url);
        }
    }
}
