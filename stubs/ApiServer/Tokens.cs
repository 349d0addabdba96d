// Stand-in for the back-end API server (not part of these sources): written from the app's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ApiServer
{
    /// <summary>
    /// Signs and checks the bearer tokens (JWT, HMAC-SHA256) and hashes passwords. The app reads
    /// each claim through ZippingService.Unzip, so claim values travel as Base64 of raw deflate.
    /// </summary>
    public class Tokens
    {
        private readonly byte[] _key;
        private readonly TimeSpan _lifetime;

        public Tokens(string key, TimeSpan lifetime)
        {
            _key = string.IsNullOrEmpty(key) ? RandomNumberGenerator.GetBytes(32) : Encoding.UTF8.GetBytes(key);
            _lifetime = lifetime;
        }

        public string Create(IDictionary<string, string> claims, out string jti)
        {
            jti = Guid.NewGuid().ToString();
            var now = DateTimeOffset.UtcNow;
            var payload = new JsonObject();
            foreach (var c in claims) { payload[c.Key] = Zip(c.Value ?? ""); }
            payload["Jti"] = Zip(jti);
            payload["iat"] = now.ToUnixTimeSeconds();
            payload["exp"] = now.Add(_lifetime).ToUnixTimeSeconds();
            string head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            string body = B64(Encoding.UTF8.GetBytes(payload.ToJsonString()));
            return head + "." + body + "." + B64(Sign(head + "." + body));
        }

        /// <summary>Returns the token's payload when its signature holds and it has not expired; otherwise null.</summary>
        public JsonObject Validate(string token)
        {
            if (string.IsNullOrEmpty(token)) { return null; }
            var parts = token.Split('.');
            if (parts.Length != 3) { return null; }
            byte[] given;
            try { given = FromB64(parts[2]); } catch (FormatException) { return null; }
            if (!CryptographicOperations.FixedTimeEquals(given, Sign(parts[0] + "." + parts[1]))) { return null; }
            var payload = JsonNode.Parse(FromB64(parts[1])) as JsonObject;
            long exp = payload?["exp"]?.GetValue<long>() ?? 0;
            return exp > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? payload : null;
        }

        /// <summary>Reads a claim back from a validated payload.</summary>
        public static string Claim(JsonObject payload, string name)
        {
            var v = payload?[name]?.GetValue<string>();
            return v == null ? null : Unzip(v);
        }

        private byte[] Sign(string data)
        {
            return HMACSHA256.HashData(_key, Encoding.ASCII.GetBytes(data));
        }

        public static string HashPassword(string password, byte[] salt)
        {
            return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(password, salt, 100000, HashAlgorithmName.SHA256, 32));
        }

        public static bool CheckPassword(string password, string saltB64, string hash)
        {
            if (password == null || saltB64 == null || hash == null) { return false; }
            var computed = Convert.FromBase64String(HashPassword(password, Convert.FromBase64String(saltB64)));
            return CryptographicOperations.FixedTimeEquals(computed, Convert.FromBase64String(hash));
        }

        /// <summary>Raw deflate, fastest level, as Base64: the form ZippingService.Unzip reads.</summary>
        public static string Zip(string value)
        {
            using var output = new MemoryStream();
            using (var deflate = new DeflateStream(output, CompressionLevel.Fastest, true))
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                deflate.Write(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }

        public static string Unzip(string value)
        {
            using var input = new MemoryStream(Convert.FromBase64String(value));
            using var deflate = new DeflateStream(input, CompressionMode.Decompress);
            using var reader = new StreamReader(deflate, Encoding.UTF8);
            return reader.ReadToEnd();
        }

        private static string B64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromB64(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }
    }
}
