<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for Xamarin.Forms' XAML code generator: a field for each x:Name, and InitializeComponent to load the page and set them. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml">
  <xsl:output method="text" />
  <xsl:template match="/*">
    <xsl:variable name="class" select="substring-after(@x:Class, '.')" />
namespace <xsl:value-of select="substring-before(@x:Class, '.')" />
{
    partial class <xsl:value-of select="$class" />
    {
<xsl:for-each select="//*[@x:Name]">        private global::Xamarin.Forms.<xsl:value-of select="concat(local-name(), ' ', @x:Name)" />;
</xsl:for-each>
        private void InitializeComponent()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(<xsl:value-of select="$class" />));
<xsl:for-each select="//*[@x:Name]"><xsl:value-of select="concat(@x:Name, ' = FindByName&lt;global::Xamarin.Forms.', local-name(), '&gt;(&quot;', @x:Name, '&quot;);&#10;')" />
</xsl:for-each>        }
    }
}
</xsl:template>
</xsl:stylesheet>
