// FilmEffect's shader: lens distortion, chromatic aberration, then vignette and scanlines
// multiplied in and dirt and reflection added, each as far as its amount says.
Shader "Hidden/FilmEffect"
{
    Properties
    {
        _MainTex ("Frame", 2D) = "white" {}
        _VignetteTex ("Vignette", 2D) = "white" {}
        _ScanlinesTex ("Scanlines", 2D) = "white" {}
        _DirtTex ("Dirt", 2D) = "black" {}
        _ReflectionTex ("Reflection", 2D) = "black" {}
        _VignetteAmount ("Vignette Amount", Float) = 1
        _ScanlinesAmount ("Scanlines Amount", Float) = 0.4
        _DirtAmount ("Dirt Amount", Float) = 0.3
        _ReflectionAmount ("Reflection Amount", Float) = 1
        _ChromaticAberration ("Chromatic Aberration", Float) = 1
        _Distortion ("Distortion", Float) = 0
        _Scale ("Scale", Float) = 0
    }
    SubShader
    {
        Cull Off ZWrite Off ZTest Always
        Pass
        {
            CGPROGRAM
            #pragma vertex vert_img
            #pragma fragment frag
            #include "UnityCG.cginc"

            sampler2D _MainTex, _VignetteTex, _ScanlinesTex, _DirtTex, _ReflectionTex;
            float4 _MainTex_TexelSize;
            float _VignetteAmount, _ScanlinesAmount, _DirtAmount, _ReflectionAmount;
            float _ChromaticAberration, _Distortion, _Scale;

            fixed4 frag (v2f_img i) : SV_Target
            {
                // Distortion bends the frame around its centre and _Scale zooms in; 0 leaves both as they are.
                float2 centred = i.uv - 0.5;
                float2 uv = 0.5 + centred * (1 + _Distortion * dot(centred, centred)) / (1 + _Scale);
                float2 offset = float2(_ChromaticAberration * _MainTex_TexelSize.x, 0);
                fixed4 color = tex2D(_MainTex, uv);
                color.r = tex2D(_MainTex, uv - offset).r;
                color.b = tex2D(_MainTex, uv + offset).b;
                color.rgb *= lerp(1, tex2D(_VignetteTex, i.uv).rgb, _VignetteAmount);
                color.rgb *= lerp(1, tex2D(_ScanlinesTex, i.uv).rgb, _ScanlinesAmount);
                color.rgb += tex2D(_DirtTex, i.uv).rgb * _DirtAmount + tex2D(_ReflectionTex, i.uv).rgb * _ReflectionAmount;
                return color;
            }
            ENDCG
        }
    }
}
