/*
 * Defines a tenant-scoped, audited aggregate that ties one aircraft type and engine type to a
 * brake type, a certification basis, an enabled flag, a revision number and ten nullable string
 * slots in five numbered pairs. The full constructor is the only validating path in the code
 * shown. It assigns the Id, runs every argument check, and only then copies the values onto the
 * properties, so a failing check throws before any property is set. The parameterless constructor
 * and the public virtual setters skip those checks.
 */
using System;
using System.Linq.Expressions;
using IxbeRio.ScapBoeing.Localization;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using IxbeRio.ScapBoeing.Scap;

namespace IxbeRio.ScapBoeing.Basis;

/// <summary>
/// 飞机发动机数据库
/// </summary>
public class AircraftDatabase : AuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// 租户
    /// </summary>
    public virtual Guid? TenantId { get; set; }
    /// <summary>
    /// 飞机构型
    /// </summary>
    public virtual AcType AcType { get; set; }
    /// <summary>
    /// 飞机发动机型号
    /// </summary>
    public virtual EngineType EngineType { get; set; }
    /// <summary>
    /// 已启用
    /// </summary>
    public virtual bool IsEnabled { get; set; }
    /// <summary>
    /// 刹车类型
    /// </summary>
    public virtual BrakesType BrakesType { get; set; }
    /// <summary>
    /// 合格审定依据
    /// </summary>
    public virtual CertificationBasis CertificationBasis { get; set; }
    /// <summary>
    /// 修订编号
    /// </summary>
    public virtual string? RevisionNumber { get; set; }
    /// <summary>
    /// 数据集1
    /// </summary>
    public virtual string? ListDatabase1 { get; set; }
    /// <summary>
    /// 数据集2
    /// </summary>
    public virtual string? ListDatabase2 { get; set; }
    /// <summary>
    /// 性能数据库1
    /// </summary>
    public virtual string? AeroDatabase1 { get; set; }
    /// <summary>
    /// 性能数据库2
    /// </summary>
    public virtual string? AeroDatabase2 { get; set; }
    /// <summary>
    /// 动力性能数据
    /// </summary>
    public virtual string? PropulsionDatabase1 { get; set; }
    /// <summary>
    /// 动力性能数据
    /// </summary>
    public virtual string? PropulsionDatabase2 { get; set; }
    /// <summary>
    /// 限制数据库
    /// </summary>
    public virtual string? Table1Database1 { get; set; }
    /// <summary>
    /// 限制数据库
    /// </summary>
    public virtual string? Table1Database2 { get; set; }
    /// <summary>
    /// 修正数据库
    /// </summary>
    public virtual string? Table2Database1 { get; set; }
    /// <summary>
    /// 修正数据库
    /// </summary>
    public virtual string? Table2Database2 { get; set; }

    /// <summary>
    /// Leaves every property at its type default and runs none of the constructor's checks; any
    /// code that creates an instance this way has to fill in the values through the setters.
    /// </summary>
    public AircraftDatabase() { }

    /// <summary>
    /// revisionNumber is non-nullable and is still checked. The ten database slots are declared
    /// string?, yet eight of them are rejected when null, so only the two Table2 values can really
    /// be omitted.
    /// </summary>
    public AircraftDatabase(
        Guid id,
        AcType acType, 
        EngineType engineType, 
        bool isEnabled, 
        BrakesType brakesType, 
        CertificationBasis certificationBasis, 
        string revisionNumber, 
        string? listDatabase1, 
        string? listDatabase2, 
        string? aeroDatabase1, 
        string? aeroDatabase2, 
        string? propulsionDatabase1, 
        string? propulsionDatabase2, 
        string? table1Database1, 
        string? table1Database2, 
        string? table2Database1, 
        string? table2Database2
        )
    {

        // Id is set before the checks, but a failed check throws out of the constructor, so the
        // partly built object is never returned.
        Id = id;
        // Check.NotNull rejects only null, so an empty string passes here and again through the
        // length check. With maxLength 10, a ten-character revision is accepted and an
        // eleven-character one throws.
        Check.NotNull(revisionNumber, nameof(revisionNumber));
        Check.Length(revisionNumber, nameof(revisionNumber), maxLength: 10);
        // Each of the eight slots from listDatabase1 through table1Database2 must be non-null and
        // at most 16 characters; a 17-character aeroDatabase2, for example, throws
        // ArgumentException and nothing is assigned.
        Check.NotNull(listDatabase1, nameof(listDatabase1));
        Check.Length(listDatabase1, nameof(listDatabase1), maxLength: 16);
        Check.NotNull(listDatabase2, nameof(listDatabase2));
        Check.Length(listDatabase2, nameof(listDatabase2), maxLength: 16);
        Check.NotNull(aeroDatabase1, nameof(aeroDatabase1));
        Check.Length(aeroDatabase1, nameof(aeroDatabase1), maxLength: 16);
        Check.NotNull(aeroDatabase2, nameof(aeroDatabase2));
        Check.Length(aeroDatabase2, nameof(aeroDatabase2), maxLength: 16);
        Check.NotNull(propulsionDatabase1, nameof(propulsionDatabase1));
        Check.Length(propulsionDatabase1, nameof(propulsionDatabase1), maxLength: 16);
        Check.NotNull(propulsionDatabase2, nameof(propulsionDatabase2));
        Check.Length(propulsionDatabase2, nameof(propulsionDatabase2), maxLength: 16);
        Check.NotNull(table1Database1, nameof(table1Database1));
        Check.Length(table1Database1, nameof(table1Database1), maxLength: 16);
        Check.NotNull(table1Database2, nameof(table1Database2));
        Check.Length(table1Database2, nameof(table1Database2), maxLength: 16);
        // The Table2 pair gets a length check but no NotNull call, so these two slots are the only
        // database values the constructor lets through as null.
        Check.Length(table2Database1, nameof(table2Database1), maxLength: 16);
        Check.Length(table2Database2, nameof(table2Database2), maxLength: 16);
        
        // Assignment starts only after every check has passed.
        AcType = acType;
        EngineType = engineType;
        IsEnabled = isEnabled;
        BrakesType = brakesType;
        CertificationBasis = certificationBasis;
        RevisionNumber = revisionNumber;
        ListDatabase1 = listDatabase1;
        ListDatabase2 = listDatabase2;
        AeroDatabase1 = aeroDatabase1;
        AeroDatabase2 = aeroDatabase2;
        PropulsionDatabase1 = propulsionDatabase1;
        PropulsionDatabase2 = propulsionDatabase2;
        Table1Database1 = table1Database1;
        Table1Database2 = table1Database2;
        Table2Database1 = table2Database1;
        Table2Database2 = table2Database2;
    }
}
