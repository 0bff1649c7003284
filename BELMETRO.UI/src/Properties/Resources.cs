using a;
using k;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace BELMETRO.UI.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		internal Resources()
		{
			dn.SLV0fFIsptsZtjvFft17();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				bool flag = object.ReferenceEquals(Resources.resourceMan, null);
				if (flag)
				{
					ResourceManager resourceManager = new ResourceManager("BELMETRO.UI.Properties.Resources", typeof(Resources).Assembly);
					Resources.resourceMan = resourceManager;
				}
				return Resources.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}
		internal static Bitmap _1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19484), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _123
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19488), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _1231
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19492), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _1a
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19496), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19500), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _2a
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19504), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _3
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19508), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _3a
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19512), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _4
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19516), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _4a
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19520), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _5
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19524), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _5a
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19528), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _77
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19532), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap _char
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19536), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap about_bk_L_
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19540), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap AutoPaster
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19544), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap azroleui_142
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19548), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Background
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19552), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap background2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19556), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap bg
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19560), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap book1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19564), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap book2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19568), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Card_Add
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19572), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap category_small_0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19576), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19580), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_auto_fill_g
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19584), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_auto_fill_p
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19588), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_auto_fill_r
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19592), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19596), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19600), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd17
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19604), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd18
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19608), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd19
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19612), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19616), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd20
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19620), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar2_hd5
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19624), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar20
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19628), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar3
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19632), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar3_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19636), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar3_hd1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19640), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar4
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19644), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar4_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19648), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_toobar5
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19652), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap cell_Toolbar_1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19656), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Columns_2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19660), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap convert
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19664), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap copy1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19668), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Delete_Blue
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19672), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap down
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19676), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap download
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19680), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap download1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19684), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap ffpic1306120591358_16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19688), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Folder_List
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19692), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap glyph
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19696), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap glyph1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19700), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap hxds_ICONDISK350
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19704), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap icardres_1_307
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19708), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap icon_pro
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19712), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap iDisk
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19716), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Image
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19720), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Image_Crop
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19724), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap jip
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19728), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap left
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19732), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Login
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19736), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Login1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19740), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Logo1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19744), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static string MainWorkAreaFrom_ShowDockItem_TemplateName
		{
			get
			{
				return Resources.ResourceManager.GetString(dl.esp(19748), Resources.resourceCulture);
			}
		}
		internal static string MainWorkAreaFrom_ShowDockItem_UserCellName
		{
			get
			{
				return Resources.ResourceManager.GetString(dl.esp(19752), Resources.resourceCulture);
			}
		}
		internal static Bitmap Minus
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19756), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Minus1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19760), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Minus11
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19764), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap NoOffical
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19768), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Offical
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19772), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap people
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19776), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Plus
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19780), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Plus1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19784), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap project_new_2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19788), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap project_new_21
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19792), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap project_new_22
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19796), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap replace1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19800), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap right
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19804), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_00028
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19808), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_00132
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19812), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_00166
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19816), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_00297
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19820), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_00298
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19824), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_240
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19828), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_253
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19832), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap shell32_45
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19836), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap StatusBg
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19840), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Study
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19844), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19848), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_1_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19852), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_11_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19856), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_13_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19860), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_14_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19864), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_16_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19868), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_17_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19872), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_18_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19876), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_19_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19880), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_2_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19884), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_22_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19888), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_23_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19892), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_27_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19896), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_5_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19900), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_6_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19904), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_7_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19908), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_8_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19912), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_9_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19916), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar_common_9_hd1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19920), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19924), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19928), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd10
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19932), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd11
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19936), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd12
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19940), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd13
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19944), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd14
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19948), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd15
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19952), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd16
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19956), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd17
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19960), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd18
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19964), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19968), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd3
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19972), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd4
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19976), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd5
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19980), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd6
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19984), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd7
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19988), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd8
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19992), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Toolbar_hd9
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(19996), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap toolbar1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20000), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap tree_node_1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20004), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap tree_node_3
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20008), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap tree_node_4
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20012), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap tree_node_5
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20016), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap tree_node_8
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20020), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Tree_View_Add
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20024), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Tree_View_Delete
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20028), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Tree_View_Delete1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20032), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Tree_View_Edit
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20036), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap up
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20040), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap update
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20044), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap update1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20048), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap view_import
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20052), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap Views
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20056), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap word
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20060), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap word1
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20064), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap 分部分项
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20068), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap 加载_007
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20072), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap 打印工程2
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20076), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap 报验单
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20080), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
		internal static Bitmap 混泥土
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(dl.esp(20084), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}
	}
}
