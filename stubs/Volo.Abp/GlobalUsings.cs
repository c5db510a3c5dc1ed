// Common usings of this replacement for the ABP packages that the registry does not serve.
global using System;
global using System.Collections.Generic;
global using System.Linq;
global using System.Threading.Tasks;
