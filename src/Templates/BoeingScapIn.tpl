{{~ ## Boeing STAS/LAND input (.inp) of one BoeingScapBlock. TabularScapCasesParser.ParseScapIn reads it back: "NAME VALUE" elements up to OPTIONS; the POPT/POPTL then the CONF/CONFL values, tab-separated, each list closed by '/', 9.E20 for an empty position; the other arrays as "NAME(pos) value" up to OUTPUT OPTION VARIABLE; then the block's input variables ("INPUT NAME(pos) values") and output variables ("OUTPUT NAME(pos)") up to END. Numbers render with the invariant culture, enums as their numeric codes. ## ~}}
{{~ func scap_value(v)
  if v == null
    ret "9.E20"
  end
  if (v | object.kind) == "enum"
    ret v | object.format "D"
  end
  ret v
end ~}}
{{~ func scap_list(a) ~}}
{{ a.Name }}
{{ for it in a.Items }}{{ scap_value it.Value }}{{ if for.last }}/{{ else if for.index % 10 == 9 }}
{{ else }}{{ "\t" }}{{ end }}{{ end }}
{{ end ~}}
{{~ c = model.BoeingCase ~}}
{{~ for e in c.Elements ~}}
{{~ if e.Value != null && e.Value != "" ~}}
{{ e.Name }} {{ e.Value }}
{{ end ~}}
{{~ end ~}}
OPTIONS
{{ if c.Popt; scap_list c.Popt; scap_list c.Conf; else; scap_list c.Poptl; scap_list c.Confl; end ~}}
{{~ for a in c.RemainArrays ~}}
{{~ for it in a.Items ~}}
{{ a.Name }}({{ it.Position }}) {{ scap_value it.Value }}
{{ end ~}}
{{~ end ~}}
OUTPUT OPTION VARIABLE
{{~ for v in model.InputVariables ~}}
INPUT {{ v.ArrayName }}({{ v.Position }}){{ for x in v.Values }} {{ scap_value x }}{{ end }}
{{ end ~}}
{{~ for v in model.OutputVariables ~}}
OUTPUT {{ v.ArrayName }}({{ v.Position }})
{{ end ~}}
END
