// Replaces Volo.Abp.Security (ABP package not served by the registry): AES string encryption with
// a configurable pass phrase.
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Security.Encryption;

public class AbpStringEncryptionOptions
{
    /// <summary>
    /// Null means configuration "StringEncryption:DefaultPassPhrase", else a fixed pass phrase.
    /// </summary>
    public string DefaultPassPhrase { get; set; }

    public byte[] DefaultSalt { get; set; } = Encoding.ASCII.GetBytes("Abp.Salt");
}

public interface IStringEncryptionService
{
    string Encrypt(string plainText, string passPhrase = null, byte[] salt = null);

    string Decrypt(string cipherText, string passPhrase = null, byte[] salt = null);
}

/// <summary>
/// AES-256 in CBC mode with a random IV stored before the cipher text (all Base64); the key comes
/// from the pass phrase and salt through PBKDF2 (SHA-256).
/// </summary>
public class StringEncryptionService : IStringEncryptionService, ITransientDependency
{
    private const string FixedPassPhrase = "Volo.Abp.StandIn.PassPhrase";

    private readonly AbpStringEncryptionOptions _options;
    private readonly IConfiguration _configuration;

    public StringEncryptionService(IOptions<AbpStringEncryptionOptions> options, IConfiguration configuration)
    {
        _options = options.Value;
        _configuration = configuration;
    }

    public virtual string Encrypt(string plainText, string passPhrase = null, byte[] salt = null)
    {
        if (plainText == null) return null;

        using var aes = CreateAes(passPhrase, salt);
        aes.GenerateIV();
        using var memoryStream = new MemoryStream();
        memoryStream.Write(aes.IV);
        using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
        {
            cryptoStream.Write(Encoding.UTF8.GetBytes(plainText));
        }

        return Convert.ToBase64String(memoryStream.ToArray());
    }

    public virtual string Decrypt(string cipherText, string passPhrase = null, byte[] salt = null)
    {
        if (string.IsNullOrEmpty(cipherText)) return null;

        var bytes = Convert.FromBase64String(cipherText);
        using var aes = CreateAes(passPhrase, salt);
        var ivLength = aes.BlockSize / 8;
        aes.IV = bytes[..ivLength];
        return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(bytes, ivLength, bytes.Length - ivLength));
    }

    private Aes CreateAes(string passPhrase, byte[] salt)
    {
        passPhrase ??= _options.DefaultPassPhrase ?? _configuration["StringEncryption:DefaultPassPhrase"] ?? FixedPassPhrase;
        var aes = Aes.Create();
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt ?? _options.DefaultSalt, 1000, HashAlgorithmName.SHA256, 32);
        return aes;
    }
}
