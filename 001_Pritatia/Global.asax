<%@ Application Inherits="XianFuWu.Global" %>
