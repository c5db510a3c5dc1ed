/*
 * Domain aggregate with full audit fields that describes one pair of Stas and Land executables,
 * with their version labels, an enabled flag and a remark.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;

namespace IxbeRio.ScapBoeing.Basis;

/// <summary>
/// 可执行文件
/// </summary>
public class ScapExecutable : FullAuditedAggregateRoot<Guid>
{
    public virtual string Identifier { get; set; }
    
    /// <summary>
    /// Enabled
    /// </summary>
    public virtual bool IsEnabled { get; set; }

    /// <summary>
    /// Stas航路标识
    /// </summary>
    public virtual string StasVersion { get; set; }

    /// <summary>
    /// Stas执行文件
    /// </summary>
    public virtual string StasExeFile { get; set; }

    /// <summary>
    /// Land航路标识
    /// </summary>
    public virtual string LandVersion { get; set; }

    /// <summary>
    /// Land执行文件
    /// </summary>
    public virtual string LandExeFile { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string? Remark { get; set; }

    /// <summary>
    /// Runs no checks and sets nothing, so every property keeps its default value.
    /// </summary>
    public ScapExecutable()
    {
    }
    
    /// <summary>
    /// Every check runs before any assignment: both versions must be non-null and at most 32
    /// characters, both file names non-null and at most 16, and the remark at most 512 with no null
    /// check.
    /// </summary>
    public ScapExecutable(Guid id, bool isEnabled, string stasVersion,
        string stasExeFile, string landVersion, string landExeFile, string remark) : base(id)
    {
        Check.NotNull(stasVersion, nameof(stasVersion));
        Check.Length(stasVersion, nameof(stasVersion), 32);
        Check.NotNull(stasExeFile, nameof(stasExeFile));
        Check.Length(stasExeFile, nameof(stasExeFile), 16);
        Check.NotNull(landVersion, nameof(landVersion));
        Check.Length(landVersion, nameof(landVersion), 32);
        Check.NotNull(landExeFile, nameof(landExeFile));
        Check.Length(landExeFile, nameof(landExeFile), 16);
        Check.Length(remark, nameof(remark), 512);

        // Identifier is the id in the default hyphenated Guid format, while the manager's blob
        // names use the unhyphenated N format.
        Identifier = id.ToString();
        IsEnabled = isEnabled;
        StasVersion = stasVersion;
        StasExeFile = stasExeFile;
        LandVersion = landVersion;
        LandExeFile = landExeFile;
        Remark = remark;
    }
}
