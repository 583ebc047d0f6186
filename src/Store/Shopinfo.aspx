<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Shopinfo.aspx.cs" Inherits="Store_Shopinfo" %>
