/*
 * A single numeric value stored at one index of a named array for one aircraft registration. It
 * applies from EffectiveTime through DueTime inclusive, and a null DueTime means it never expires.
 * Each record is tenant-scoped and fully audited, carrying creation, modification and soft-delete
 * data.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapBoeing.Scap;

public class AdvancedAircraftScapItem : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// 飞机注册号
    /// </summary>
    public virtual string AcReg { get; set; } = null!;

    /// <summary>
    /// 数组名
    /// </summary>
    public virtual AdvancedScapArrayName ArrayName { get; set; }

    /// <summary>
    /// 索引
    /// </summary>
    public virtual int Index { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    public virtual double Value { get; set; }

    /// <summary>
    /// 数据说明
    /// </summary>
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 生效时间
    /// </summary>
    public virtual DateTime EffectiveTime { get; set; }

    /// <summary>
    /// 失效时间（包含），为null代表永远生效
    /// </summary>
    public virtual DateTime? DueTime { get; set; }

    /// <summary>
    /// Performs no validation and leaves AcReg null, so only the other constructor enforces the
    /// length rules.
    /// </summary>
    public AdvancedAircraftScapItem()
    {
    }

    public AdvancedAircraftScapItem(
        Guid id,
        string acReg,
        AdvancedScapArrayName arrayName,
        int index,
        double value,
        string? remark,
        DateTime effectiveTime,
        DateTime? dueTime = null
    )
    {
        Id = id;
        // An over-long registration (more than 10 characters) or remark (more than 1024
        // characters) throws before any property except Id is assigned.
        Check.NotNull(acReg, nameof(acReg));
        Check.Length(acReg, nameof(acReg), maxLength: 10);
        Check.Length(remark, nameof(remark), maxLength: 1024);
        AcReg = acReg;
        ArrayName = arrayName;
        Index = index;
        Value = value;
        Remark = remark;
        EffectiveTime = effectiveTime;
        DueTime = dueTime;
    }
}
