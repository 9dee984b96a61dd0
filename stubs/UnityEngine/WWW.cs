// A stand-in for the Unity engine, not the engine: WWW downloads (file:// and http://, through http_proxy) and asset bundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Fetches when made; ready when yielded. HttpClient takes the standard http_proxy setting.</summary>
    public class WWW : IDisposable
    {
        static HttpClient client;
        static string clientProxy;
        private byte[] data;
        private string failure;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                {
                    data = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
                    return;
                }
                using (HttpResponseMessage response = Client().GetAsync(url).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
            }
        }

        /// <summary>A client for http_proxy as it is now: .NET reads it once a process, a test run sets it again.</summary>
        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (client != null && proxy == clientProxy) return client;
            clientProxy = proxy;
            if (client != null) client.Dispose();
            var handler = new HttpClientHandler { Proxy = string.IsNullOrEmpty(proxy) ? HttpClient.DefaultProxy : new WebProxy(proxy) };
            return client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
        }

        public string error { get { return failure; } }
        public bool isDone { get { return true; } }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(8, 8);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.name = Path.GetFileNameWithoutExtension(url);
            // Only PNG bytes decode here; Unity's LoadImage also takes JPG.
            tex.LoadImage(bytes);
        }

        public AssetBundle assetBundle { get { return AssetBundle.FromBytes(bytes); } }

        public void Dispose() { data = null; }
    }

    /// <summary>The stand-in's bundle format: a zip, one entry an asset: NAME.png a texture,
    /// NAME.json a GameObject given as its components' public fields ({"Type": {"field": value}}).</summary>
    public class AssetBundle : Object
    {
        private Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        public bool unloaded;

        internal static AssetBundle FromBytes(byte[] bytes)
        {
            try
            {
                var bundle = new AssetBundle();
                using (var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                        using (Stream s = e.Open())
                        {
                            var m = new MemoryStream();
                            s.CopyTo(m);
                            bundle.entries[e.FullName] = m.ToArray();
                        }
                return bundle;
            }
            catch (InvalidDataException) { return null; }
        }

        public Object Load(string name, Type type)
        {
            if (unloaded) return null;
            if (typeof(GameObject).IsAssignableFrom(type))
                return entries.TryGetValue(name + ".json", out byte[] json) ? MakeObject(name, json) : null;
            if (!entries.TryGetValue(name + ".png", out byte[] png)) return null;
            var tex = new Texture2D(8, 8) { name = name };
            tex.LoadImage(png);
            return tex;
        }

        GameObject MakeObject(string name, byte[] json)
        {
            GameObject go = Engine.MakePrefab(new GameObject(name));
            using (JsonDocument doc = JsonDocument.Parse(json))
                foreach (JsonProperty component in doc.RootElement.EnumerateObject())
                {
                    Type t = FindType(component.Name);
                    Component c = go.AddComponent(t);
                    foreach (JsonProperty field in component.Value.EnumerateObject())
                    {
                        FieldInfo f = t.GetField(field.Name);
                        if (f != null) f.SetValue(c, Value(f.FieldType, field.Value));
                    }
                }
            return go;
        }

        object Value(Type type, JsonElement v)
        {
            if (type.IsArray)
            {
                var list = new List<JsonElement>(v.EnumerateArray());
                Array a = Array.CreateInstance(type.GetElementType(), list.Count);
                for (int i = 0; i < list.Count; i++) a.SetValue(Value(type.GetElementType(), list[i]), i);
                return a;
            }
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (typeof(Texture).IsAssignableFrom(type)) return v.ValueKind == JsonValueKind.Null ? null : Load(v.GetString(), typeof(Texture));
            return null;
        }

        static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            throw new InvalidDataException("no component type " + name);
        }

        /// <summary>
        /// The argument is ignored: this only empties the bundle, so later Load calls give null,
        /// while Unity with true also destroys the objects already loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            entries.Clear();
        }
    }
}
