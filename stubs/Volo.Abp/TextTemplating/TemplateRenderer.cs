// Replaces Volo.Abp.TextTemplating and Volo.Abp.TextTemplating.Scriban (ABP packages not served by
// the registry): renders the embedded "{name}.tpl" file of the virtual file system with Scriban.
using Microsoft.Extensions.Options;
using Scriban;
using Scriban.Runtime;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.TextTemplating;

public interface ITemplateRenderer
{
    Task<string> RenderAsync(string templateName, object model = null, string cultureName = null,
        Dictionary<string, object> globalContext = null);
}

/// <summary>
/// Finds "{templateName}.tpl" in any folder of the file sets in
/// <see cref="AbpVirtualFileSystemOptions"/> (the first set that has it) and renders it with the
/// model as the variable "model", members under their C# names, as ABP's Scriban engine does.
/// </summary>
public class ScribanTemplateRenderer : ITemplateRenderer, ITransientDependency
{
    private readonly AbpVirtualFileSystemOptions _options;

    public ScribanTemplateRenderer(IOptions<AbpVirtualFileSystemOptions> options)
    {
        _options = options.Value;
    }

    public virtual async Task<string> RenderAsync(string templateName, object model = null, string cultureName = null,
        Dictionary<string, object> globalContext = null)
    {
        var template = Template.Parse(ReadTemplate(Check.NotNullOrWhiteSpace(templateName, nameof(templateName))), templateName);
        if (template.HasErrors)
        {
            throw new AbpException($"Template '{templateName}' has errors: {string.Join("; ", template.Messages)}");
        }

        var scriptObject = new ScriptObject();
        if (globalContext != null) scriptObject.Import(globalContext);
        scriptObject.SetValue("model", model, true);

        var context = new TemplateContext { MemberRenamer = member => member.Name };
        context.PushGlobal(scriptObject);

        using (cultureName == null ? NullDisposable.Instance : CultureHelper.Use(cultureName))
        {
            return await template.RenderAsync(context).ConfigureAwait(false);
        }
    }

    private string ReadTemplate(string templateName)
    {
        foreach (var fileSet in _options.FileSets)
        {
            var resourceName = fileSet.FindResourceName(templateName + ".tpl");
            if (resourceName != null) return fileSet.ReadAllText(resourceName);
        }

        throw new AbpException("Undefined template: " + templateName);
    }
}
