<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.HTMLEditor" %>
<input type="hidden" name="eheight" value="<%=eheight%>"><input type="hidden" name="etype" value="<%=etype%>"><input type="hidden" name="eRead" value="<%=eRead=="1"?"true":"false"%>">
<textarea name="message" id="message" style="width:100%;height:<%=eheight%>"<%=eRead=="1"?" readonly":""%>><%=Server.HtmlEncode(etext)%></textarea>
<%if(etype=="1"&&eRead!="1"){%><br><input type="button" value="插入图片" onclick="window.open('<%=UrlBase%>/picfile.aspx','picfile','width=420,height=240')"><%}%>
<script language="javascript">function insertimage(s){document.getElementById('message').value+='<img src='+s+'>';}</script>
